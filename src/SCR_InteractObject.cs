/*
 * Turns pointer callbacks into gesture messages sent with SendMessage to the object's own
 * components: down, release, click, long press, pan, pinch zoom and drag start. The Internal
 * methods are the input entry points. OnDownInternal must come first in each gesture, because it
 * resets the press point, timer, pan state and drag flag that OnDragInternal and OnReleaseInternal
 * compare against.
 */
using Fabric;
using ValroVelStudios.Notification;
using UnityEngine;

[SelectionBase]
[RequireComponent(typeof(Collider2D))]
public class SCR_InteractObject : MonoBehaviour
{
    private const float LongPressDuration = 0.35f;

    protected bool isDragging;
    public bool IsDragging
    {
        get { return isDragging; }
    }

    private Vector2 panScreen;
    private float beginTime;

    private Vector2 touchPosition;

    private int timesPanned;
    private PanDirection previousPan;

    private bool isClick;
    protected Vector2 screenBegin;

    public virtual void Awake()
    {
        Vector3 localScale = transform.localScale;
        localScale.z = 1;
        transform.localScale = localScale;

        // Interactive objects other than SCR_InGameObject become triggers unless they are on the
        // IngameUI layer.
        if (!(this is SCR_InGameObject))
        {
            if (gameObject.layer != LayerMask.NameToLayer("IngameUI"))
            {
                GetComponent<Collider2D>().isTrigger = true;
            }
        }
    }

    public virtual void Start()
    {

    }

    public virtual void OnPinchZoomInternal(Vector2 screen, Vector2 world, bool isZoomIn)
    {
        SendMessage("OnPinchZoom", new PinchZoomData(isZoomIn, world, screen), SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnDownInternal(Vector2 screen, Vector2 world)
    {
        screenBegin = screen;
        panScreen = screen;
        beginTime = Time.time;
        timesPanned = 0;
        previousPan = PanDirection.None;
        isDragging = false;

        SendMessage("OnDown", SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void DragBegin()
    {
        isDragging = true;
    }

    public virtual void OnClickBeginInternal(Vector2 screen, Vector2 world)
    {
        isClick = true;
    }

    public virtual void OnDragInternal(Vector2 screen, Vector2 world)
    {
        float diff = Time.time - beginTime;

        if (!isDragging)
        {
            // Dragging starts once the pointer is at least the drag threshold from the press
            // point; this class clears the flag only in OnDownInternal.
            if ((screenBegin - screen).sqrMagnitude >= InputManager.sqrDragThreshold)
            {
                DragBegin();
            }
        }

        if ((screenBegin - screen).sqrMagnitude < InputManager.sqrClickThreshold)
        {
            if (diff > LongPressDuration)
            {
                // A negative elapsed time keeps OnLongPress to one send per press, until the next
                // OnDownInternal.
                beginTime = Mathf.Infinity; //Hack to stop it from being repetitive.
                SendMessage("OnLongPress", SendMessageOptions.DontRequireReceiver);
            }
        }

        Vector2 difference = panScreen - screen;
        if (difference.sqrMagnitude > InputManager.sqrPanTrigger)
        {            
            // Picks the direction with the smallest dot product against panScreen - screen, which
            // is the one nearest the pointer's motion. Moving 10 pixels right gives dots 0, 0, 10
            // and -10, so index 3; ties keep the earlier index.
            float[] range = new[]
            {
                Vector2.Dot(Vector2.up, difference),
                Vector2.Dot(-Vector2.up, difference),
                Vector2.Dot(-Vector2.right, difference),
                Vector2.Dot(Vector2.right, difference)
            };

            int index = 0;
            for (int i = 0; i < 4; ++i)
            {
                if (range[i] < range[index])
                {
                    index = i;
                }
            }

            PanDirection panDirection = (PanDirection)index;

            // Only pans that match the gesture's first direction are sent, but timesPanned counts
            // every pan.
            if (previousPan == panDirection || previousPan == PanDirection.None)
            {
                previousPan = panDirection;
                SendMessage("OnPan", new DragData(panDirection, timesPanned), SendMessageOptions.DontRequireReceiver);
            }

            panScreen = screen;
            timesPanned++;
        }
    }

    public virtual void OnReleaseInternal(Vector2 screen, Vector2 world)
    {
        SendMessage("OnRelease", SendMessageOptions.DontRequireReceiver);

        if (isClick)
        {
            // OnClick also requires OnClickBeginInternal to have flagged this press.
            if ((screenBegin - screen).sqrMagnitude < InputManager.sqrClickThreshold)
            {
                SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }

        isClick = false;
    }
}
