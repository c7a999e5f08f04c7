// Stand-in for Unity's UnityEngine.EventSystems: the current event system follows the mouse and touches over the UI of
// screen-space overlay canvases, sends pointer enter and exit, and clicks buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    // The enabled event system becomes the current one, as in the engine. Each frame it follows the mouse (pointer -1)
    // and each touch (its finger id): the element under a pointer is the topmost active graphic (drawn last, so later in
    // hierarchy order) of an overlay canvas whose rect holds it. The element and its parents get OnPointerEnter and
    // OnPointerExit as the pointer comes and goes; a Button clicks when the press is released over the one pressed.
    public class EventSystem : MonoBehaviour
    {
        private const int MouseId = -1;

        private sealed class Pointer
        {
            internal GameObject over;
            internal Button pressed;
        }

        private readonly Dictionary<int, Pointer> pointers = new Dictionary<int, Pointer>();

        public static EventSystem current { get; set; }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            if (pointerId == MouseId)
            {
                return Hit(Input.mousePosition) != null;
            }
            return Input.touches.Any(t => t.fingerId == pointerId && Hit(t.position) != null);
        }

        private void Update()
        {
            if (current != this)
            {
                return;
            }
            Follow(MouseId, Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0));
            Touch[] touches = Input.touches;
            foreach (Touch touch in touches)
            {
                bool up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
                Follow(touch.fingerId, touch.position, touch.phase == TouchPhase.Began, up);
            }
            // A finger that is lifted leaves what it was over.
            foreach (int id in pointers.Keys.ToArray())
            {
                if (id != MouseId && !touches.Any(t => t.fingerId == id && t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled))
                {
                    Move(pointers[id].over, null);
                    pointers.Remove(id);
                }
            }
        }

        private void Follow(int id, Vector2 at, bool down, bool up)
        {
            if (!pointers.TryGetValue(id, out Pointer pointer))
            {
                pointers[id] = pointer = new Pointer();
            }
            GameObject over = Hit(at);
            if (!ReferenceEquals(over, pointer.over))
            {
                Move(pointer.over, over);
                pointer.over = over;
            }
            Button button = over == null ? null : over.GetComponentInParent<Button>();
            if (down)
            {
                pointer.pressed = button;
            }
            if (up)
            {
                Button pressed = pointer.pressed;
                pointer.pressed = null;
                if (pressed != null && pressed == button && pressed.isActiveAndEnabled && pressed.interactable)
                {
                    Run(() => pressed.onClick.Invoke());
                }
            }
        }

        private static GameObject Hit(Vector2 point)
        {
            GameObject top = null;
            foreach (Canvas canvas in FindObjectsOfType<Canvas>())
            {
                // A canvas inside another is hit-tested with the outer one.
                if (!canvas.enabled || canvas.renderMode != RenderMode.ScreenSpaceOverlay || canvas.gameObject.GetComponentsInParent<Canvas>().Length > 1)
                {
                    continue;
                }
                foreach (Graphic graphic in canvas.GetComponentsInChildren<Graphic>())
                {
                    RectTransform rect = graphic.transform as RectTransform;
                    if (graphic.enabled && rect != null && rect.Contains(point))
                    {
                        top = graphic.gameObject;
                    }
                }
            }
            return top;
        }

        // Exit to the objects the pointer left (the element and its parents), then enter to those it came onto.
        private static void Move(GameObject from, GameObject to)
        {
            List<GameObject> left = Chain(from);
            List<GameObject> entered = Chain(to);
            foreach (GameObject go in left.Except(entered))
            {
                Send<IPointerExitHandler>(go, h => h.OnPointerExit(new PointerEventData()));
            }
            foreach (GameObject go in entered.Except(left))
            {
                Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(new PointerEventData()));
            }
        }

        private static List<GameObject> Chain(GameObject go)
        {
            List<GameObject> chain = new List<GameObject>();
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
            {
                chain.Add(t.gameObject);
            }
            return chain;
        }

        private static void Send<T>(GameObject go, Action<T> send)
        {
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                if (script is T handler && script.isActiveAndEnabled)
                {
                    Run(() => send(handler));
                }
            }
        }

        // As in the engine, a handler's exception is logged and the event system goes on.
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
