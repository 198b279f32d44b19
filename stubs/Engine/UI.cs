// Stand-in for Unity UI (UnityEngine.UI: Graphic, Image, Text) and the UnityEngine.EventSystems
// namespace. Nothing is drawn: the components keep what the scripts set.
// Written for this project; not Unity's code.
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>Base of the UI's drawn elements: a colour and whether it takes pointer input.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        private Color mColor = new Color(1, 1, 1, 1);
        private bool mRaycastTarget = true;

        /// <summary>The tint.</summary>
        public Color color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        /// <summary>Whether pointer input lands on it (true by default).</summary>
        public bool raycastTarget
        {
            get { return mRaycastTarget; }
            set { mRaycastTarget = value; }
        }
    }

    /// <summary>A UI image; fillAmount is the shown part of a filled image, 0..1.</summary>
    public class Image : Graphic
    {
        private float mFillAmount = 1;

        /// <summary>The shown part, clamped to 0..1 (1 by default).</summary>
        public float fillAmount
        {
            get { return mFillAmount; }
            set { mFillAmount = Mathf.Clamp01(value); }
        }
    }

    /// <summary>A UI text label.</summary>
    public class Text : Graphic
    {
        private string mText = "";

        /// <summary>The text shown.</summary>
        public string text
        {
            get { return mText; }
            set { mText = value; }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The UI's input dispatcher; the stand-in sends no UI events (the scripts read Input).</summary>
    public class EventSystem : MonoBehaviour
    {
    }
}
