// Stand-in for Unity's 2D joints: SpringJoint2D, HingeJoint2D and SliderJoint2D act on their bodies' velocities each fixed step; the
// wheel's motor is kept as plain state.
namespace UnityEngine
{
    public struct JointAngleLimits2D
    {
        private float lower;
        private float upper;

        public float min
        {
            get { return lower; }
            set { lower = value; }
        }

        public float max
        {
            get { return upper; }
            set { upper = value; }
        }
    }

    public struct JointTranslationLimits2D
    {
        private float lower;
        private float upper;

        public float min
        {
            get { return lower; }
            set { lower = value; }
        }

        public float max
        {
            get { return upper; }
            set { upper = value; }
        }
    }

    [RequireComponent(typeof(Rigidbody2D))]
    public class Joint2D : Behaviour
    {
        private Rigidbody2D connected;
        private bool collideConnected;

        public Rigidbody2D connectedBody
        {
            get { return connected; }
            set { connected = value; }
        }

        // Each fixed step, before the bodies move: every enabled joint on an active object corrects its bodies' velocities.
        internal static void Solve(float step)
        {
            foreach (Joint2D joint in Object.FindObjectsOfType<Joint2D>())
            {
                if (joint != null && joint.enabled && joint.gameObject.activeInHierarchy)
                {
                    joint.Constrain(step);
                }
            }
        }

        internal virtual void Constrain(float step)
        {
        }

        public bool enableCollision
        {
            get { return collideConnected; }
            set { collideConnected = value; }
        }
    }

    public class AnchoredJoint2D : Joint2D
    {
        private Vector2 ownAnchor;
        private Vector2 otherAnchor;
        internal bool connectedAnchorSet;

        // In the joint's object's space.
        public Vector2 anchor
        {
            get { return ownAnchor; }
            set { ownAnchor = value; }
        }

        // In the connected body's space, or in the world when there is none.
        public Vector2 connectedAnchor
        {
            get { return otherAnchor; }
            set
            {
                otherAnchor = value;
                connectedAnchorSet = true;
            }
        }

        internal Vector2 WorldAnchor()
        {
            return transform.TransformPoint(ownAnchor);
        }

        internal Vector2 WorldConnectedAnchor()
        {
            return connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(otherAnchor) : otherAnchor;
        }

        // Where the anchor is now, as the connected anchor (Unity's auto-configured connected anchor).
        internal void ConnectAtAnchor()
        {
            Vector3 world = WorldAnchor();
            otherAnchor = connectedBody != null ? (Vector2)connectedBody.transform.InverseTransformPoint(world) : (Vector2)world;
        }

        internal static float InverseMass(Rigidbody2D body)
        {
            return body == null || body.isKinematic ? 0f : 1f / body.mass;
        }

        internal static float InverseInertia(Rigidbody2D body)
        {
            if (body == null || body.isKinematic || body.fixedAngle)
            {
                return 0f;
            }
            float inertia = body.inertia;
            return inertia > 0f ? 1f / inertia : 0f;
        }

        internal static Vector2 Arm(Rigidbody2D body, Vector2 point)
        {
            return body == null ? Vector2.zero : point - body.worldCenterOfMass;
        }

        // The two bodies' inverse mass along a direction through their anchors, their turning included.
        internal static float InverseMassAlong(Rigidbody2D own, Rigidbody2D other, Vector2 ownPoint, Vector2 otherPoint, Vector2 direction)
        {
            Vector2 ownArm = Arm(own, ownPoint);
            Vector2 otherArm = Arm(other, otherPoint);
            float ownCross = ownArm.x * direction.y - ownArm.y * direction.x;
            float otherCross = otherArm.x * direction.y - otherArm.y * direction.x;
            return InverseMass(own) + InverseMass(other) + InverseInertia(own) * ownCross * ownCross + InverseInertia(other) * otherCross * otherCross;
        }

        internal static Vector2 PointVelocity(Rigidbody2D body, Vector2 point)
        {
            return body == null ? Vector2.zero : body.GetPointVelocity(point);
        }

        // The impulse goes to the connected body at its anchor, its opposite to this body at its own.
        internal void ApplyImpulse(Rigidbody2D own, Rigidbody2D other, Vector2 impulse, Vector2 ownPoint, Vector2 otherPoint)
        {
            if (impulse.sqrMagnitude < 1e-12f)
            {
                return;
            }
            own.AddForceAtPosition(-impulse, ownPoint, ForceMode2D.Impulse);
            if (other != null)
            {
                other.AddForceAtPosition(impulse, otherPoint, ForceMode2D.Impulse);
            }
        }
    }

    public class SpringJoint2D : AnchoredJoint2D
    {
        private bool autoDistance = true;
        private float springDistance = 1f;
        private float springDampingRatio = 0f;
        private float springFrequency = 10f;
        private bool distanceConfigured;
        private Rigidbody2D configuredFor;

        public bool autoConfigureDistance
        {
            get { return autoDistance; }
            set { autoDistance = value; }
        }

        public float distance
        {
            get { return springDistance; }
            set { springDistance = value; }
        }

        public float dampingRatio
        {
            get { return springDampingRatio; }
            set { springDampingRatio = value; }
        }

        public float frequency
        {
            get { return springFrequency; }
            set { springFrequency = value; }
        }

        // A damped spring along the line between the anchors, integrated implicitly so that any frequency stays stable;
        // a frequency of 0 holds the distance rigidly.
        internal override void Constrain(float step)
        {
            Rigidbody2D own = GetComponent<Rigidbody2D>();
            Rigidbody2D other = connectedBody;
            Vector2 ownPoint = WorldAnchor();
            Vector2 otherPoint = WorldConnectedAnchor();
            Vector2 between = otherPoint - ownPoint;
            if (autoDistance && (!distanceConfigured || configuredFor != other))
            {
                springDistance = between.magnitude;
                distanceConfigured = true;
                configuredFor = other;
            }
            float length = between.magnitude;
            if (own == null || length < 1e-6f)
            {
                return;
            }
            Vector2 n = between / length;
            float inverse = InverseMassAlong(own, other, ownPoint, otherPoint, n);
            if (inverse <= 0f)
            {
                return;
            }
            float m = 1f / inverse;
            float stretch = length - springDistance;
            float speed = Vector2.Dot(PointVelocity(other, otherPoint) - PointVelocity(own, ownPoint), n);
            float target;
            if (springFrequency <= 0f)
            {
                target = -stretch / step;
            }
            else
            {
                float omega = 2f * Mathf.PI * springFrequency;
                float k = m * omega * omega;
                float c = 2f * m * springDampingRatio * omega;
                target = (m * speed - step * k * stretch) / (m + step * c + step * step * k);
            }
            ApplyImpulse(own, other, n * (m * (target - speed)), ownPoint, otherPoint);
        }
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
        private bool hingeUseLimits;
        private JointAngleLimits2D hingeLimits;

        /// <summary>
        /// This is kept as plain state only, because Constrain never reads useLimits or limits, so
        /// the hinge turns freely. Unity is different: a hinge with useLimits keeps the relative
        /// angle between limits.min and limits.max.
        /// </summary>
        public bool useLimits
        {
            get { return hingeUseLimits; }
            set { hingeUseLimits = value; }
        }

        public JointAngleLimits2D limits
        {
            get { return hingeLimits; }
            set { hingeLimits = value; }
        }

        // Holds the two anchors together (a pin); unless set, the connected anchor is where the anchor was first seen.
        internal override void Constrain(float step)
        {
            Rigidbody2D own = GetComponent<Rigidbody2D>();
            Rigidbody2D other = connectedBody;
            if (!connectedAnchorSet)
            {
                ConnectAtAnchor();
                connectedAnchorSet = true;
            }
            Vector2 ownPoint = WorldAnchor();
            Vector2 otherPoint = WorldConnectedAnchor();
            Vector2 a = Arm(own, ownPoint);
            Vector2 b = Arm(other, otherPoint);
            float mass = InverseMass(own) + InverseMass(other);
            float ia = InverseInertia(own);
            float ib = InverseInertia(other);
            float k11 = mass + ia * a.y * a.y + ib * b.y * b.y;
            float k12 = -ia * a.x * a.y - ib * b.x * b.y;
            float k22 = mass + ia * a.x * a.x + ib * b.x * b.x;
            float det = k11 * k22 - k12 * k12;
            if (own == null || Mathf.Abs(det) < 1e-12f)
            {
                return;
            }
            // Velocity change that closes the gap in one step.
            Vector2 want = (ownPoint - otherPoint) / step - (PointVelocity(other, otherPoint) - PointVelocity(own, ownPoint));
            Vector2 impulse = new Vector2(k22 * want.x - k12 * want.y, k11 * want.y - k12 * want.x) / det;
            ApplyImpulse(own, other, impulse, ownPoint, otherPoint);
        }
    }

    public class SliderJoint2D : AnchoredJoint2D
    {
        private bool sliderUseLimits;
        private JointTranslationLimits2D sliderLimits;
        // The body's angle from the connected body's, as first seen: the joint keeps it.
        private float referenceAngle;

        public bool useLimits
        {
            get { return sliderUseLimits; }
            set { sliderUseLimits = value; }
        }

        public JointTranslationLimits2D limits
        {
            get { return sliderLimits; }
            set { sliderLimits = value; }
        }

        // Keeps the body's angle, its anchor on the joint's axis (the x axis) through the connected anchor and, with useLimits, its
        // translation within the limits. The translation is the connected anchor's offset from the anchor along the axis (the reveal
        // slider sets its limits so). Unless set, the connected anchor is where the anchor was first seen.
        internal override void Constrain(float step)
        {
            Rigidbody2D own = GetComponent<Rigidbody2D>();
            Rigidbody2D other = connectedBody;
            if (own == null)
            {
                return;
            }
            if (!connectedAnchorSet)
            {
                ConnectAtAnchor();
                connectedAnchorSet = true;
                referenceAngle = own.rotation - (other != null ? other.rotation : 0f);
            }
            float inverseInertia = InverseInertia(own) + InverseInertia(other);
            if (inverseInertia > 0f)
            {
                float turned = Mathf.Repeat(own.rotation - (other != null ? other.rotation : 0f) - referenceAngle + 180f, 360f) - 180f;
                float spin = own.angularVelocity - (other != null ? other.angularVelocity : 0f);
                float impulse = (-turned / step - spin) * Mathf.Deg2Rad / inverseInertia;
                if (Mathf.Abs(impulse) > 1e-6f)
                {
                    own.AddTorque(impulse, ForceMode2D.Impulse);
                    if (other != null)
                    {
                        other.AddTorque(-impulse, ForceMode2D.Impulse);
                    }
                }
            }
            Vector2 ownPoint = WorldAnchor();
            Vector2 otherPoint = WorldConnectedAnchor();
            Vector2 offset = otherPoint - ownPoint;
            Hold(own, other, Vector2.up, ownPoint, otherPoint, offset.y / step, offset.y / step);
            if (sliderUseLimits)
            {
                Hold(own, other, Vector2.right, ownPoint, otherPoint, (offset.x - sliderLimits.max) / step, (offset.x - sliderLimits.min) / step);
            }
        }

        // Brings the anchor's speed along the direction, relative to the connected anchor's, within lowest..highest.
        private void Hold(Rigidbody2D own, Rigidbody2D other, Vector2 direction, Vector2 ownPoint, Vector2 otherPoint, float lowest, float highest)
        {
            float speed = Vector2.Dot(PointVelocity(own, ownPoint) - PointVelocity(other, otherPoint), direction);
            float wanted = Mathf.Clamp(speed, lowest, highest);
            float inverse = InverseMassAlong(own, other, ownPoint, otherPoint, direction);
            if (wanted == speed || inverse <= 0f)
            {
                return;
            }
            ApplyImpulse(own, other, direction * ((speed - wanted) / inverse), ownPoint, otherPoint);
        }
    }

    /// <summary>
    /// There is no Constrain override, so the base's empty one runs each step and the bodies are
    /// not held together at all. In Unity, the wheel joint keeps the anchor on its suspension axis
    /// and drives the motor when useMotor is set.
    /// </summary>
    public class WheelJoint2D : AnchoredJoint2D
    {
        private bool wheelUseMotor;

        public bool useMotor
        {
            get { return wheelUseMotor; }
            set { wheelUseMotor = value; }
        }
    }
}
