// Plain stand-in for Unity's UI package (UnityEngine.UI): components that only hold their values.
using System;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour { public bool interactable = true; }
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}
