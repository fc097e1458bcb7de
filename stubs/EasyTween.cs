// Plain stand-in for the EasyTween UI animation package: opening and closing toggle the object's
// active state at once, with no animation.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public bool unscaledTime;
    public float duration;
    public void OpenCloseObjectAnimation() => gameObject.SetActive(!gameObject.activeSelf);
    public void SetUnscaledTimeAnimation(bool unscaled) => unscaledTime = unscaled;
    public void SetAnimatioDuration(float seconds) => duration = seconds;
}
