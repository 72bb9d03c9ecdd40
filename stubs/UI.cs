// Stand-in for the game engine's UI and input events (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): images, texts, sliders and buttons that hold their state, with no
// drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1f;
        public Sprite sprite;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Component
    {
        float current;

        public float value
        {
            get { return current; }
            // Clamped to a fixed 0 to 1 and fires no event, where Unity clamps to the slider's
            // minValue and maxValue and raises onValueChanged.
            set { current = Math.Clamp(value, 0f, 1f); }
        }
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public SpriteState spriteState;
    }
}
