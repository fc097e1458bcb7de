/*
 * PlayAnim opens or closes the EasyTween that must sit on this object.
 */
using UnityEngine;

public class PlayUIAnim : MonoBehaviour {
    public float delay;

    public void PlayAnim()
    {
        GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
}
