/*
 * Reads the pointer (mouse button 0, or the touches when there are any) once a frame and hands it to
 * the topmost SCR_InteractObject under it: OnDownInternal and OnClickBeginInternal on press,
 * OnDragInternal every frame while held, OnReleaseInternal on release. SCR_InteractObject turns
 * these into clicks, drags, long presses and pans with the thresholds below (squared screen pixels).
 * Two fingers make a pinch: once per pinch, when their distance has grown or shrunk by
 * PinchThreshold inches, the object under their centre gets OnPinchZoomInternal.
 * Cameras are looked through from the highest depth down: only the ones registered with AddCamera
 * (SCR_CameraReceiveInput). Within a camera the object whose collider sorts highest
 * (Collider2D.Sorting) and then lies nearest the camera wins.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static InputManager Instance;

    // A press that ends within 20 px of where it began is a click; moving 10 px starts a drag; every
    // 30 px of movement is one pan step.
    public static float sqrClickThreshold = 400f;
    public static float sqrDragThreshold = 100f;
    public static float sqrPanTrigger = 900f;

    // Change of the two fingers' distance, in inches, that makes a pinch (as InputObjectZoom).
    private const float PinchThreshold = 0.55f;

    private readonly List<CameraData> cameras = new List<CameraData>();
    private Collider2D[] overlap = new Collider2D[32];

    private Vector2 inputPosition;
    private bool isPointerDown;
    private int fingerId = -1;

    private SCR_InteractObject pressed;
    private CameraData pressedCamera;
    private Vector2 pressedWorld;

    private bool isPinching;
    private bool pinchFired;
    private float pinchInitial;

    public Vector2 InputPosition
    {
        get { return inputPosition; }
    }

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void AddCamera(CameraData camera)
    {
        if (camera != null && !cameras.Contains(camera))
        {
            cameras.Insert(0, camera);
        }
    }

    public void RemoveCamera(CameraData camera)
    {
        cameras.Remove(camera);
    }

    /// <summary>
    /// The world point under the pointer, through the camera of that type; null when there is none.
    /// </summary>
    public Vector2? InputWorldPosition(CameraType type)
    {
        CameraData camera = FindCamera(type);
        if (camera == null)
        {
            return null;
        }
        return ScreenToWorld(camera.Camera, inputPosition);
    }

    /// <summary>
    /// Makes obj the pressed object, as if the pointer had gone down on it at screen, seen through the
    /// camera of that type. The object pressed until now is released. With grabCenter the object is
    /// dragged at once, held by its centre. A simulated press is not a tap, so it never ends in a click.
    /// </summary>
    public void SimulateOnPress(SCR_InGameObject obj, Vector2 screen, CameraType type, bool grabCenter)
    {
        ReleasePressed(screen);

        CameraData camera = FindCamera(type);
        if (camera == null)
        {
            camera = GetCameras().FirstOrDefault(a => (a.Camera.cullingMask & (1 << obj.gameObject.layer)) != 0);
        }

        Vector2 world = camera != null ? ScreenToWorld(camera.Camera, screen) : (Vector2)obj.transform.position;
        pressed = obj;
        pressedCamera = camera;
        pressedWorld = world;

        obj.OnDownInternal(screen, world);
        if (grabCenter)
        {
            obj.ForceDragAndGrabCenter();
        }
    }

    public void Update()
    {
        Touch[] touches = Input.touches;

        bool wasDown = isPointerDown;
        if (touches.Length > 0 || fingerId >= 0)
        {
            ReadTouches(touches);
        }
        else
        {
            inputPosition = Input.mousePosition;
            isPointerDown = Input.GetMouseButton(0);
        }

        if (isPointerDown && !wasDown)
        {
            Press(inputPosition);
        }
        else if (isPointerDown)
        {
            Drag(inputPosition);
        }
        else
        {
            ReleasePressed(inputPosition);
        }

        UpdatePinch(touches);
    }

    // The first finger down is the pointer until it lifts; other fingers only pinch.
    private void ReadTouches(Touch[] touches)
    {
        if (fingerId < 0)
        {
            foreach (Touch touch in touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    fingerId = touch.fingerId;
                    break;
                }
            }
        }

        isPointerDown = false;
        foreach (Touch touch in touches)
        {
            if (touch.fingerId == fingerId)
            {
                inputPosition = touch.position;
                isPointerDown = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
            }
        }

        if (!isPointerDown)
        {
            fingerId = -1;
        }
    }

    private void Press(Vector2 screen)
    {
        ReleasePressed(screen);

        CameraData camera;
        SCR_InteractObject hit = FindTopmost(screen, out camera);
        if (hit != null)
        {
            Vector2 world = ScreenToWorld(camera.Camera, screen);
            pressed = hit;
            pressedCamera = camera;
            pressedWorld = world;

            hit.OnDownInternal(screen, world);
            hit.OnClickBeginInternal(screen, world);
        }
    }

    private void Drag(Vector2 screen)
    {
        if (pressed == null)
        {
            // Forget an object destroyed while pressed.
            pressed = null;
            return;
        }

        pressed.OnDragInternal(screen, PressedWorld(screen));
    }

    private void ReleasePressed(Vector2 screen)
    {
        // Cleared first: OnReleaseInternal may lead to a new press (SimulateOnPress).
        SCR_InteractObject obj = pressed;
        pressed = null;
        if (obj != null)
        {
            obj.OnReleaseInternal(screen, PressedWorld(screen));
        }
    }

    private Vector2 PressedWorld(Vector2 screen)
    {
        if (pressedCamera != null && pressedCamera.Camera != null)
        {
            pressedWorld = ScreenToWorld(pressedCamera.Camera, screen);
        }
        return pressedWorld;
    }

    private void UpdatePinch(Touch[] touches)
    {
        List<Touch> held = new List<Touch>();
        foreach (Touch touch in touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                held.Add(touch);
            }
        }

        if (held.Count < 2)
        {
            isPinching = false;
            return;
        }

        float distance = (held[0].position - held[1].position).magnitude / Framework.dpi;
        if (!isPinching)
        {
            isPinching = true;
            pinchFired = false;
            pinchInitial = distance;
            return;
        }

        float change = distance - pinchInitial;
        if (!pinchFired && Mathf.Abs(change) > PinchThreshold)
        {
            pinchFired = true;

            Vector2 center = (held[0].position + held[1].position) / 2f;
            CameraData camera;
            SCR_InteractObject hit = FindTopmost(center, out camera);
            if (hit != null)
            {
                hit.OnPinchZoomInternal(center, ScreenToWorld(camera.Camera, center), change > 0f);
            }
        }
    }

    // The registered cameras that can see, highest depth first.
    private List<CameraData> GetCameras()
    {
        cameras.RemoveAll(a => a == null);

        return cameras
            .Where(a => a.enabled && a.gameObject.activeInHierarchy && a.Camera != null && a.Camera.enabled)
            .OrderByDescending(a => a.Camera.depth)
            .ToList();
    }

    private CameraData FindCamera(CameraType type)
    {
        return GetCameras().FirstOrDefault(a => a.Type == type);
    }

    private SCR_InteractObject FindTopmost(Vector2 screen, out CameraData foundCamera)
    {
        foundCamera = null;
        foreach (CameraData data in GetCameras())
        {
            Camera camera = data.Camera;
            Vector2 viewport = new Vector2(screen.x / Screen.width, screen.y / Screen.height);
            if (!camera.rect.Contains(viewport))
            {
                continue;
            }

            Vector2 world = ScreenToWorld(camera, screen);
            int count = Physics2D.OverlapPointNonAlloc(world, overlap, camera.cullingMask);
            while (count == overlap.Length)
            {
                overlap = new Collider2D[overlap.Length * 2];
                count = Physics2D.OverlapPointNonAlloc(world, overlap, camera.cullingMask);
            }

            SCR_InteractObject best = null;
            int bestSorting = 0;
            float bestDistance = 0f;
            for (int i = 0; i < count; ++i)
            {
                Collider2D coll = overlap[i];
                SCR_InteractObject interact = GetInteractObject(coll);
                if (interact == null)
                {
                    continue;
                }

                int sorting = coll.Sorting();
                float distance = Mathf.Abs(coll.transform.position.z - camera.transform.position.z);
                if (best == null || sorting > bestSorting || (sorting == bestSorting && distance < bestDistance))
                {
                    best = interact;
                    bestSorting = sorting;
                    bestDistance = distance;
                }
            }

            if (best != null)
            {
                foundCamera = data;
                return best;
            }
        }

        return null;
    }

    // The nearest enabled SCR_InteractObject on the collider's object or a parent; an
    // SCR_InGameObject that does not take mouse input does not count.
    private static SCR_InteractObject GetInteractObject(Collider2D coll)
    {
        for (Transform t = coll.transform; t != null; t = t.parent)
        {
            foreach (SCR_InteractObject interact in t.GetComponents<SCR_InteractObject>())
            {
                if (!interact.enabled)
                {
                    continue;
                }

                SCR_InGameObject ingame = interact as SCR_InGameObject;
                if (ingame != null && !ingame.IsMouseInteract)
                {
                    return null;
                }
                return interact;
            }
        }
        return null;
    }

    // Orthographic: the point straight under the pointer. Perspective: where the pointer's ray meets
    // the z = 0 plane.
    private static Vector2 ScreenToWorld(Camera camera, Vector2 screen)
    {
        if (camera.orthographic)
        {
            return camera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f));
        }

        Ray ray = camera.ScreenPointToRay(new Vector3(screen.x, screen.y, 0f));
        if (Mathf.Abs(ray.direction.z) < 0.0001f)
        {
            return ray.origin;
        }
        return ray.GetPoint(-ray.origin.z / ray.direction.z);
    }
}
