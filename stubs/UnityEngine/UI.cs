// Stand-in for Unity's UI components (UnityEngine.UI), the Canvas, RectTransform and the UnityEvent of a Button's onClick:
// plain state, nothing is drawn or laid out; the EventSystem hit-tests rects and presses buttons.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    // Only a screen-space overlay canvas is hit-tested: its RectTransforms are in screen pixels.
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
    }

    // Plainly: anchoredPosition is the local position's x and y; sizeDelta is kept as set.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        // The rect from sizeDelta and pivot around the position (unscaled, unrotated).
        internal bool Contains(Vector2 point)
        {
            return new Rect(position.x - pivot.x * sizeDelta.x, position.y - pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y).Contains(point);
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = string.Empty;
    }
}
