// Stand-in for Unity's 3D physics: plain state, box-collider bounds and a ray test against box colliders; nothing is simulated.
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
        private Vector3 hitPoint;
        private float hitDistance;

        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            hitCollider = collider;
            hitPoint = point;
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

        internal Vector3 point
        {
            get { return hitPoint; }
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

        public RigidbodyConstraints constraints
        {
            get { return bodyConstraints; }
            set { bodyConstraints = value; }
        }

        // Only the velocity changes, as one fixed step of the acceleration would; nothing moves the body.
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
                hitInfo = new RaycastHit(collider, origin + direction * distance, distance);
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
