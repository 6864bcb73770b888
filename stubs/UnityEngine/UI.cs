// Part of a stand-in for the Unity engine, not the engine: the UI components the game sets, which draw nothing.
namespace UnityEngine
{
    /// <summary>Fades and blocks a group of UI elements; here it only keeps its values.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    /// <summary>A UI element with a colour.</summary>
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        /// <summary>The object's transform as a RectTransform (null when the object has a plain Transform).</summary>
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class MaskableGraphic : Graphic
    {
    }

    /// <summary>Shows a sprite, filled up to fillAmount.</summary>
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    /// <summary>Shows a string.</summary>
    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    /// <summary>A UI control that can be switched off.</summary>
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    /// <summary>Keeps a value; the scene sets its range, which this stand-in does not enforce.</summary>
    public class Slider : Selectable
    {
        public float value;
    }

    public class Toggle : Selectable
    {
        public bool isOn = true;
    }
}
