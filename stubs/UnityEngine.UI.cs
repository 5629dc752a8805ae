// Stand-in for the Unity engine's UI (UnityEngine.UI), not the engine: the widgets' values that the
// game's scripts and the example host use.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// A label.
    /// </summary>
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>
    /// A picture on the screen.
    /// </summary>
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// A widget the player can use while it is interactable.
    /// </summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        /// <summary>
        /// Gives the widget the UI focus; the stand-in draws no focus.
        /// </summary>
        public void Select()
        {
        }
    }

    /// <summary>
    /// A button; the scene binds onClick to its handler.
    /// </summary>
    public class Button : Selectable
    {
        public Action onClick;
    }

    /// <summary>
    /// A slider whose value is held between minValue and maxValue.
    /// </summary>
    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;
        private float current;

        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }
}
