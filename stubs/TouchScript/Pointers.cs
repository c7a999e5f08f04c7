// Stand-in for the TouchScript library's input and hit layers: this frame's pointers (touches, else the left mouse button) read
// from UnityEngine.Input, and the object under a screen point through the scene's cameras (2D and 3D colliders).
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript
{
    internal struct Pointer
    {
        internal int id;
        internal Vector2 position;
        internal TouchPhase phase;

        internal Pointer(int id, Vector2 position, TouchPhase phase)
        {
            this.id = id;
            this.position = position;
            this.phase = phase;
        }
    }

    internal static class Pointers
    {
        // The mouse's pointer id, apart from the fingers' ids.
        internal const int MouseId = -1;
        private const int IgnoreRaycastLayer = 2;
        // Pixels per centimetre when the screen reports no dpi.
        private const float FallbackDotsPerCentimeter = 72f / 2.54f;

        // What lies under a pointer in one frame, found once and shared by every gesture that asks in that frame.
        private static long hitFrame = -1;
        private static readonly Dictionary<int, KeyValuePair<Transform, Camera>> hits = new Dictionary<int, KeyValuePair<Transform, Camera>>();

        internal static float DotsPerCentimeter
        {
            get { return Screen.dpi > 0f ? Screen.dpi / 2.54f : FallbackDotsPerCentimeter; }
        }

        // This frame's pointers: the touches, or the left mouse button while there are none.
        internal static List<Pointer> Current()
        {
            List<Pointer> list = new List<Pointer>();
            Touch[] touches = Input.touches;
            foreach (Touch touch in touches)
            {
                list.Add(new Pointer(touch.fingerId, touch.position, touch.phase));
            }
            if (touches.Length == 0)
            {
                Vector2 mouse = Input.mousePosition;
                if (Input.GetMouseButtonDown(0))
                {
                    list.Add(new Pointer(MouseId, mouse, TouchPhase.Began));
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    list.Add(new Pointer(MouseId, mouse, TouchPhase.Ended));
                }
                else if (Input.GetMouseButton(0))
                {
                    list.Add(new Pointer(MouseId, mouse, TouchPhase.Moved));
                }
            }
            return list;
        }

        // The object whose collider is under the pointer this frame, and the camera that sees it; null when there is none.
        internal static Transform Hit(Pointer pointer, out Camera camera)
        {
            if (hitFrame != Time.frameNumber)
            {
                hitFrame = Time.frameNumber;
                hits.Clear();
            }
            KeyValuePair<Transform, Camera> found;
            if (!hits.TryGetValue(pointer.id, out found))
            {
                Camera cam;
                Transform target = HitTest(pointer.position, out cam);
                found = new KeyValuePair<Transform, Camera>(target, cam);
                hits[pointer.id] = found;
            }
            camera = found.Value;
            return found.Key;
        }

        // Cameras from the front (highest depth) back; the first whose view holds the point and sees a collider there wins.
        private static Transform HitTest(Vector2 screen, out Camera camera)
        {
            List<Camera> cameras = new List<Camera>();
            foreach (Camera cam in Object.FindObjectsOfType<Camera>())
            {
                if (cam.isActiveAndEnabled)
                {
                    int at = cameras.Count;
                    while (at > 0 && cameras[at - 1].depth < cam.depth)
                    {
                        at--;
                    }
                    cameras.Insert(at, cam);
                }
            }
            foreach (Camera cam in cameras)
            {
                Rect view = cam.rect;
                Rect pixels = new Rect(view.x * Screen.width, view.y * Screen.height, view.width * Screen.width, view.height * Screen.height);
                if (!pixels.Contains(screen))
                {
                    continue;
                }
                Ray ray = cam.ScreenPointToRay(screen);
                int mask = cam.cullingMask & ~(1 << IgnoreRaycastLayer);
                Transform best = null;
                float bestDistance = float.PositiveInfinity;
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, float.PositiveInfinity, mask))
                {
                    best = hit.transform;
                    bestDistance = hit.distance;
                }
                if (ray.direction.z != 0f)
                {
                    foreach (Collider2D collider in Physics2D.ActiveColliders())
                    {
                        int layer = collider.gameObject.layer;
                        if (layer < 0 || layer > 31 || (mask & (1 << layer)) == 0)
                        {
                            continue;
                        }
                        float distance = (collider.transform.position.z - ray.origin.z) / ray.direction.z;
                        if (distance < 0f || distance >= bestDistance)
                        {
                            continue;
                        }
                        if (collider.OverlapPoint(ray.origin + ray.direction * distance))
                        {
                            best = collider.transform;
                            bestDistance = distance;
                        }
                    }
                }
                if (best != null)
                {
                    camera = cam;
                    return best;
                }
            }
            camera = null;
            return null;
        }

        // The screen point carried onto the plane that faces the camera through a world point.
        internal static Vector3 Project(Camera camera, Vector2 screen, Vector3 planePoint)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            if (camera == null)
            {
                return new Vector3(screen.x, screen.y, planePoint.z);
            }
            Ray ray = camera.ScreenPointToRay(screen);
            Vector3 normal = camera.transform.forward;
            float along = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(along) < 1e-6f)
            {
                return ray.origin;
            }
            float distance = Vector3.Dot(planePoint - ray.origin, normal) / along;
            return ray.origin + ray.direction * distance;
        }
    }
}
