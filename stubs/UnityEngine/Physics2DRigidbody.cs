// Stand-in for Unity's Rigidbody2D: body state on the transform, forces and impulses integrated simply each fixed step.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1,
    }

    public enum CollisionDetectionMode2D
    {
        Discrete = 0,
        Continuous = 1,
    }

    public enum RigidbodyInterpolation2D
    {
        None = 0,
        Interpolate = 1,
    }

    public class Rigidbody2D : Component
    {
        // A body sleeps once it has moved slower than these for this long.
        private const float SleepLinear = 0.01f;
        private const float SleepAngular = 2f;
        private const float TimeToSleep = 0.5f;

        private float bodyMass = 1f;
        private float bodyGravityScale = 1f;
        private float bodyDrag = 0f;
        private float bodyAngularDrag = 0.05f;
        private bool kinematic;
        private bool freezeRotation;
        private Vector2 bodyVelocity;
        private float bodyAngularVelocity;
        private RigidbodyInterpolation2D bodyInterpolation = RigidbodyInterpolation2D.None;
        private CollisionDetectionMode2D bodyCollisionDetection = CollisionDetectionMode2D.Discrete;

        private bool customCenterOfMass;
        private Vector2 bodyCenterOfMass;
        private bool customInertia;
        private float bodyInertia;

        private Vector2 accumulatedForce;
        private float accumulatedTorque;
        private bool hasMoveTarget;
        private Vector2 moveTarget;
        private bool sleeping;
        private float stillTime;

        public float mass
        {
            get { return bodyMass; }
            set { bodyMass = Mathf.Max(value, 0.0001f); }
        }

        public float gravityScale
        {
            get { return bodyGravityScale; }
            set { bodyGravityScale = value; }
        }

        public float drag
        {
            get { return bodyDrag; }
            set { bodyDrag = Mathf.Max(value, 0f); }
        }

        public float angularDrag
        {
            get { return bodyAngularDrag; }
            set { bodyAngularDrag = Mathf.Max(value, 0f); }
        }

        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                WakeUp();
            }
        }

        public bool fixedAngle
        {
            get { return freezeRotation; }
            set { freezeRotation = value; }
        }

        public Vector2 velocity
        {
            get { return bodyVelocity; }
            set
            {
                bodyVelocity = value;
                WakeUp();
            }
        }

        // Degrees per second.
        public float angularVelocity
        {
            get { return bodyAngularVelocity; }
            set
            {
                bodyAngularVelocity = value;
                WakeUp();
            }
        }

        /// <summary>
        /// Stored only: nothing in this stub reads it, so the transform is never smoothed between
        /// fixed steps, whereas Unity's Interpolate smooths a body's visible motion between physics
        /// steps.
        /// </summary>
        public RigidbodyInterpolation2D interpolation
        {
            get { return bodyInterpolation; }
            set { bodyInterpolation = value; }
        }

        /// <summary>
        /// Stored only: this stub never reads it, so fast bodies get no continuous collision
        /// detection, unlike Unity's Continuous mode.
        /// </summary>
        public CollisionDetectionMode2D collisionDetectionMode
        {
            get { return bodyCollisionDetection; }
            set { bodyCollisionDetection = value; }
        }

        /// <summary>
        /// Both getter and setter go straight to the transform here, so a new position shows on the
        /// transform at once; in Unity, setting Rigidbody2D.position moves the body and the
        /// Transform is only updated after the next physics step.
        /// </summary>
        public Vector2 position
        {
            get { return transform.position; }
            set
            {
                Vector3 current = transform.position;
                transform.position = new Vector3(value.x, value.y, current.z);
                WakeUp();
            }
        }

        // Degrees about z.
        public float rotation
        {
            // Read back through eulerAngles, so the value is wrapped into 0 to 360 here, whereas
            // Unity's Rigidbody2D.rotation keeps an unwrapped angle that can pass 360 or go below
            // 0.
            get { return transform.eulerAngles.z; }
            set
            {
                transform.rotation = Quaternion.Euler(0f, 0f, value);
                WakeUp();
            }
        }

        // In the body's frame (position and rotation, no scale); from the attached colliders unless set.
        public Vector2 centerOfMass
        {
            get
            {
                if (customCenterOfMass)
                {
                    return bodyCenterOfMass;
                }
                Vector2 center;
                float inertia;
                ComputeMassShape(null, out center, out inertia);
                return center;
            }
            set
            {
                bodyCenterOfMass = value;
                customCenterOfMass = true;
            }
        }

        public Vector2 worldCenterOfMass
        {
            get { return GetRelativePoint(centerOfMass); }
        }

        // About the centre of mass; from the attached colliders unless set.
        public float inertia
        {
            get
            {
                if (customInertia)
                {
                    return bodyInertia;
                }
                Vector2 center;
                float result;
                ComputeMassShape(customCenterOfMass ? (Vector2?)bodyCenterOfMass : null, out center, out result);
                return result;
            }
            set
            {
                bodyInertia = Mathf.Max(value, 0f);
                customInertia = true;
            }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (kinematic)
            {
                return; // Forces don't move a kinematic body.
            }
            if (mode == ForceMode2D.Impulse)
            {
                bodyVelocity += force / bodyMass;
            }
            else
            {
                accumulatedForce += force;
            }
            WakeUp();
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            if (kinematic)
            {
                return; // Forces don't move a kinematic body.
            }
            Vector2 arm = position - worldCenterOfMass;
            AddForce(force, mode);
            AddTorqueRadians(arm.x * force.y - arm.y * force.x, mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (kinematic)
            {
                return; // Forces don't move a kinematic body.
            }
            AddTorqueRadians(torque, mode);
            WakeUp();
        }

        private void AddTorqueRadians(float torque, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse)
            {
                float i = inertia;
                if (i > 0f)
                {
                    bodyAngularVelocity += torque / i * Mathf.Rad2Deg;
                }
            }
            else
            {
                accumulatedTorque += torque;
            }
        }

        public void MovePosition(Vector2 position)
        {
            moveTarget = position;
            hasMoveTarget = true;
            WakeUp();
        }

        // World point to the body's frame.
        public Vector2 GetPoint(Vector2 point)
        {
            return Rotate(point - position, -rotation);
        }

        // Body-frame point to world.
        public Vector2 GetRelativePoint(Vector2 relativePoint)
        {
            return position + Rotate(relativePoint, rotation);
        }

        // World vector to the body's frame.
        public Vector2 GetVector(Vector2 vector)
        {
            return Rotate(vector, -rotation);
        }

        public Vector2 GetPointVelocity(Vector2 point)
        {
            Vector2 arm = point - worldCenterOfMass;
            float w = bodyAngularVelocity * Mathf.Deg2Rad;
            return bodyVelocity + new Vector2(-w * arm.y, w * arm.x);
        }

        public Vector2 GetRelativePointVelocity(Vector2 relativePoint)
        {
            return GetPointVelocity(GetRelativePoint(relativePoint));
        }

        public bool IsSleeping()
        {
            return sleeping;
        }

        public bool IsAwake()
        {
            return !sleeping;
        }

        public void WakeUp()
        {
            sleeping = false;
            stillTime = 0f;
        }

        // --- Simulation ---

        // One fixed step, before the joints: forces and gravity (dynamic bodies) and drag change the velocities.
        internal void ApplyForces(float step)
        {
            if (sleeping)
            {
                accumulatedForce = Vector2.zero;
                accumulatedTorque = 0f;
                return;
            }

            if (!kinematic)
            {
                bodyVelocity += (accumulatedForce / bodyMass + Physics2D.Gravity * bodyGravityScale) * step;
                float i = inertia;
                if (i > 0f)
                {
                    bodyAngularVelocity += accumulatedTorque / i * Mathf.Rad2Deg * step;
                }
                bodyVelocity *= 1f / (1f + bodyDrag * step);
                bodyAngularVelocity *= 1f / (1f + bodyAngularDrag * step);
            }
            accumulatedForce = Vector2.zero;
            accumulatedTorque = 0f;
            if (freezeRotation)
            {
                bodyAngularVelocity = 0f;
            }
        }

        // Then, after the joints, the move; MovePosition wins over velocity.
        internal void Move(float step)
        {
            if (sleeping)
            {
                return;
            }

            if (hasMoveTarget)
            {
                hasMoveTarget = false;
                Vector3 current = transform.position;
                transform.position = new Vector3(moveTarget.x, moveTarget.y, current.z);
            }
            else if (bodyVelocity != Vector2.zero || bodyAngularVelocity != 0f)
            {
                // Turn about the centre of mass, then move it.
                Vector2 localCenter = centerOfMass;
                Vector2 center = GetRelativePoint(localCenter);
                float angle = rotation + bodyAngularVelocity * step;
                center += bodyVelocity * step;
                Vector2 origin = center - Rotate(localCenter, angle);
                Vector3 current = transform.position;
                if (bodyAngularVelocity != 0f)
                {
                    transform.rotation = Quaternion.Euler(0f, 0f, angle);
                }
                transform.position = new Vector3(origin.x, origin.y, current.z);
            }

            if (bodyVelocity.magnitude < SleepLinear && Mathf.Abs(bodyAngularVelocity) < SleepAngular)
            {
                stillTime += step;
                if (stillTime >= TimeToSleep)
                {
                    sleeping = true;
                }
            }
            else
            {
                stillTime = 0f;
            }
        }

        private static Vector2 Rotate(Vector2 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad;
            float c = Mathf.Cos(r);
            float s = Mathf.Sin(r);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        // Area-weighted centre and inertia (about the centre, or about 'about' when given) of the attached colliders.
        private void ComputeMassShape(Vector2? about, out Vector2 center, out float result)
        {
            List<float> areas = new List<float>();
            List<Vector2> centers = new List<Vector2>();
            List<float> polar = new List<float>();
            foreach (Collider2D collider in GetComponentsInChildren<Collider2D>())
            {
                if (collider == null || !collider.enabled || collider.attachedRigidbody != this)
                {
                    continue;
                }
                Vector2[] polygon = collider.GetWorldPolygon();
                if (polygon == null)
                {
                    Vector2 c;
                    float r;
                    collider.GetWorldCircle(out c, out r);
                    areas.Add(Mathf.PI * r * r);
                    centers.Add(GetPoint(c));
                    polar.Add(r * r * 0.5f);
                }
                else
                {
                    for (int i = 0; i < polygon.Length; i++)
                    {
                        polygon[i] = GetPoint(polygon[i]);
                    }
                    float area;
                    Vector2 c;
                    float j;
                    PolygonMass(polygon, out area, out c, out j);
                    areas.Add(area);
                    centers.Add(c);
                    polar.Add(j);
                }
            }

            float total = 0f;
            Vector2 sum = Vector2.zero;
            for (int i = 0; i < areas.Count; i++)
            {
                total += areas[i];
                sum += centers[i] * areas[i];
            }
            center = total > 0f ? sum / total : Vector2.zero;
            Vector2 pivot = about ?? center;
            result = 0f;
            if (total <= 0f)
            {
                return;
            }
            for (int i = 0; i < areas.Count; i++)
            {
                float share = bodyMass * areas[i] / total;
                result += share * (polar[i] + (centers[i] - pivot).sqrMagnitude);
            }
        }

        // Area, centroid and polar second moment per unit area (about the centroid) of a simple polygon.
        private static void PolygonMass(Vector2[] polygon, out float area, out Vector2 centroid, out float polarPerArea)
        {
            float twiceArea = 0f;
            Vector2 c = Vector2.zero;
            float second = 0f;
            for (int i = 0; i < polygon.Length; i++)
            {
                Vector2 a = polygon[i];
                Vector2 b = polygon[(i + 1) % polygon.Length];
                float cross = a.x * b.y - b.x * a.y;
                twiceArea += cross;
                c += (a + b) * cross;
                second += cross * (a.x * a.x + a.x * b.x + b.x * b.x + a.y * a.y + a.y * b.y + b.y * b.y);
            }
            area = Mathf.Abs(twiceArea) * 0.5f;
            if (area <= 1e-12f)
            {
                area = 0f;
                centroid = polygon.Length > 0 ? polygon[0] : Vector2.zero;
                polarPerArea = 0f;
                return;
            }
            centroid = c / (3f * twiceArea);
            // Second moment about the origin, then moved to the centroid.
            float aboutOrigin = second / 12f / (twiceArea * 0.5f);
            polarPerArea = aboutOrigin - centroid.sqrMagnitude;
        }
    }
}
