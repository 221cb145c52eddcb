// Stand-in for Unity's UI (not Unity's code): what the scripts read and write of texts, fields,
// toggles and images.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Image : Component
    {
        float fill = 1;

        // Kept within 0..1, as Unity does.
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }
}

// IAPManager imports this namespace and uses none of it.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
