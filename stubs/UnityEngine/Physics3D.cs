// Stand-in for Unity's 3D physics: box-collider bounds, a ray test against box colliders, and each fixed step (with the 2D one) bodies
// moved by gravity and velocity, pushed out of solid static boxes, and OnTriggerEnter/Stay/Exit(Collider) from overlapping bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Acceleration = 5,
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionZ = 8,
        FreezeRotation = 112,
    }

    public struct RaycastHit
    {
        private Collider hitCollider;
        private float hitDistance;

        internal RaycastHit(Collider collider, float distance)
        {
            hitCollider = collider;
            hitDistance = distance;
        }

        public Collider collider
        {
            get { return hitCollider; }
        }

        public Transform transform
        {
            get { return hitCollider != null ? hitCollider.transform : null; }
        }

        internal float distance
        {
            get { return hitDistance; }
        }
    }

    public class Collider : Component
    {
        private bool colliderEnabled = true;
        private bool trigger;

        public bool enabled
        {
            get { return colliderEnabled; }
            set { colliderEnabled = value; }
        }

        public bool isTrigger
        {
            get { return trigger; }
            set { trigger = value; }
        }

        // World-space axis-aligned bounds.
        public Bounds bounds
        {
            get { return ComputeBounds(); }
        }

        /// <summary>
        /// The base shape is a zero-size box at the transform and is never hit by a ray, so any
        /// collider type other than BoxCollider has no real extent in this stub, unlike Unity's
        /// sphere, capsule and mesh colliders.
        /// </summary>
        internal virtual Bounds ComputeBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        // Distance along the ray (direction of length 1) to the shape, or -1 when missed.
        internal virtual float IntersectRay(Vector3 origin, Vector3 direction)
        {
            return -1f;
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 boxCenter;
        private Vector3 boxSize = new Vector3(1f, 1f, 1f);

        public Vector3 center
        {
            get { return boxCenter; }
            set { boxCenter = value; }
        }

        public Vector3 size
        {
            get { return boxSize; }
            set { boxSize = value; }
        }

        internal override Bounds ComputeBounds()
        {
            Vector3 half = boxSize * 0.5f;
            Bounds result = new Bounds(transform.TransformPoint(boxCenter), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    (i & 1) == 0 ? -half.x : half.x,
                    (i & 2) == 0 ? -half.y : half.y,
                    (i & 4) == 0 ? -half.z : half.z);
                result.Encapsulate(transform.TransformPoint(boxCenter + corner));
            }
            return result;
        }

        // Slab test in the box's local space, where the ray's parameter is unchanged.
        internal override float IntersectRay(Vector3 origin, Vector3 direction)
        {
            Vector3 localOrigin = transform.InverseTransformPoint(origin) - boxCenter;
            Vector3 localDirection = transform.InverseTransformPoint(origin + direction) - boxCenter - localOrigin;
            Vector3 half = boxSize * 0.5f;
            float near = 0f;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = axis == 0 ? localOrigin.x : axis == 1 ? localOrigin.y : localOrigin.z;
                float d = axis == 0 ? localDirection.x : axis == 1 ? localDirection.y : localDirection.z;
                float h = axis == 0 ? half.x : axis == 1 ? half.y : half.z;
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < -h || o > h)
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (-h - o) / d;
                float t2 = (h - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                near = Mathf.Max(near, t1);
                far = Mathf.Min(far, t2);
                if (near > far)
                {
                    return -1f;
                }
            }
            // A ray that starts inside the box hits it at distance 0 here, whereas Unity's
            // raycasts don't detect a collider that contains the ray's origin.
            return near;
        }
    }

    public class Rigidbody : Component
    {
        private float bodyMass = 1f;
        private bool gravity = true;
        private bool kinematic;
        private Vector3 bodyVelocity;
        private RigidbodyConstraints bodyConstraints;

        public float mass
        {
            get { return bodyMass; }
            set { bodyMass = value; }
        }

        public bool useGravity
        {
            get { return gravity; }
            set { gravity = value; }
        }

        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; }
        }

        public Vector3 velocity
        {
            get { return bodyVelocity; }
            set { bodyVelocity = value; }
        }

        /// <summary>
        /// Only FreezePositionZ has an effect in this stub, which never rotates bodies; Unity
        /// honours each constraint flag.
        /// </summary>
        public RigidbodyConstraints constraints
        {
            get { return bodyConstraints; }
            set { bodyConstraints = value; }
        }

        // The velocity changes as one fixed step of the acceleration would.
        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            if (!kinematic)
            {
                bodyVelocity += new Vector3(x, y, z) * Time.fixedDeltaTime;
            }
        }
    }

    [RequireComponent(typeof(Rigidbody))]
    public class Joint : Component
    {
        private Rigidbody connected;

        public Rigidbody connectedBody
        {
            get { return connected; }
            set { connected = value; }
        }
    }

    public class HingeJoint : Joint
    {
    }

    public static class Physics
    {
        // Every layer but "Ignore Raycast".
        private const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>
        /// Fixed and not settable here, unlike Unity's Physics.gravity.
        /// </summary>
        private static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

        // The trigger pairs overlapping after the last fixed step.
        private static readonly Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

        // Called by Physics2D.Simulate each fixed step, after the 2D bodies.
        internal static void Simulate(float step)
        {
            List<Collider> colliders = new List<Collider>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (collider != null && collider.enabled && collider.gameObject.activeInHierarchy)
                {
                    colliders.Add(collider);
                }
            }
            if (colliders.Count == 0 && touching.Count == 0)
            {
                return;
            }

            // Move: gravity and velocity, the frozen axis kept.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (body == null || body.isKinematic || !body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Vector3 velocity = body.velocity + (body.useGravity ? Gravity * step : Vector3.zero);
                if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0)
                {
                    velocity.z = 0f;
                }
                body.velocity = velocity;
                body.transform.position += velocity * step;
            }

            // Push a moving body's solid box out of a solid box with no moving body, along the axis of least overlap.
            Dictionary<Collider, Rigidbody> bodyOf = new Dictionary<Collider, Rigidbody>();
            foreach (Collider collider in colliders)
            {
                bodyOf[collider] = AttachedBody(collider);
            }
            foreach (Collider moving in colliders)
            {
                Rigidbody body = bodyOf[moving];
                if (body == null || body.isKinematic || moving.isTrigger)
                {
                    continue;
                }
                foreach (Collider solid in colliders)
                {
                    Rigidbody other = bodyOf[solid];
                    if (solid.isTrigger || (other != null && !other.isKinematic) || !moving.bounds.Intersects(solid.bounds))
                    {
                        continue;
                    }
                    Bounds a = moving.bounds;
                    Bounds b = solid.bounds;
                    Vector3 push = Vector3.zero;
                    float least = float.PositiveInfinity;
                    for (int axis = 0; axis < 3; axis++)
                    {
                        float up = Axis(b.max, axis) - Axis(a.min, axis);
                        float down = Axis(a.max, axis) - Axis(b.min, axis);
                        float depth = Mathf.Min(up, down);
                        if (depth < least)
                        {
                            least = depth;
                            push = WithAxis(Vector3.zero, axis, up < down ? up : -down);
                        }
                    }
                    body.transform.position += push;
                    Vector3 velocity = body.velocity;
                    for (int axis = 0; axis < 3; axis++)
                    {
                        if (Axis(push, axis) * Axis(velocity, axis) < 0f)
                        {
                            velocity = WithAxis(velocity, axis, 0f);
                        }
                    }
                    body.velocity = velocity;
                }
            }

            // Triggers: a pair where one is a trigger and one has a body, by their bounds.
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (bodyOf[a] != null || bodyOf[b] != null) && bodyOf[a] != bodyOf[b] && a.bounds.Intersects(b.bounds))
                    {
                        now[Key(a, b)] = new[] { a, b };
                    }
                }
            }
            List<Collider[]> exits = new List<Collider[]>();
            foreach (KeyValuePair<long, Collider[]> pair in touching)
            {
                Collider[] p = pair.Value;
                if (!now.ContainsKey(pair.Key) && p[0] != null && p[1] != null && p[0].enabled && p[1].enabled &&
                    p[0].gameObject.activeInHierarchy && p[1].gameObject.activeInHierarchy)
                {
                    exits.Add(p);
                }
            }
            List<Collider[]> enters = new List<Collider[]>();
            List<Collider[]> stays = new List<Collider[]>();
            foreach (KeyValuePair<long, Collider[]> pair in now)
            {
                (touching.ContainsKey(pair.Key) ? stays : enters).Add(pair.Value);
            }
            touching.Clear();
            foreach (KeyValuePair<long, Collider[]> pair in now)
            {
                touching[pair.Key] = pair.Value;
            }
            exits.ForEach(p => Send(p, "OnTriggerExit"));
            enters.ForEach(p => Send(p, "OnTriggerEnter"));
            stays.ForEach(p => Send(p, "OnTriggerStay"));
        }

        internal static void Reset()
        {
            touching.Clear();
        }

        private static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        private static Vector3 WithAxis(Vector3 v, int axis, float value)
        {
            return new Vector3(axis == 0 ? value : v.x, axis == 1 ? value : v.y, axis == 2 ? value : v.z);
        }

        private static Rigidbody AttachedBody(Collider collider)
        {
            for (Transform t = collider.transform; t != null; t = t.parent)
            {
                Rigidbody body = t.GetComponent<Rigidbody>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        private static long Key(Collider a, Collider b)
        {
            long x = Mathf.Min(a.GetInstanceID(), b.GetInstanceID());
            long y = Mathf.Max(a.GetInstanceID(), b.GetInstanceID());
            return (x << 32) ^ (y & 0xffffffffL);
        }

        private static void Send(Collider[] pair, string message)
        {
            Messages.Send(pair[0].gameObject, message, pair[1], SendMessageOptions.DontRequireReceiver, true);
            if (pair[0] != null && pair[1] != null)
            {
                Messages.Send(pair[1].gameObject, message, pair[0], SendMessageOptions.DontRequireReceiver, true);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            if (direction == Vector3.zero)
            {
                return false;
            }
            direction = direction.normalized;
            bool hit = false;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (collider == null || !collider.enabled || !collider.gameObject.activeInHierarchy)
                {
                    continue;
                }
                int layer = collider.gameObject.layer;
                if (layer < 0 || layer > 31 || (layerMask & (1 << layer)) == 0)
                {
                    continue;
                }
                float distance = collider.IntersectRay(origin, direction);
                if (distance < 0f || distance > maxDistance || (hit && distance >= hitInfo.distance))
                {
                    continue;
                }
                hitInfo = new RaycastHit(collider, distance);
                hit = true;
            }
            return hit;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
    }
}
