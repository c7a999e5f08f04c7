// Stand-in for Unity's 2D joints: plain state; the simulation does not yet enforce them.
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

        public Vector2 anchor
        {
            get { return ownAnchor; }
            set { ownAnchor = value; }
        }

        public Vector2 connectedAnchor
        {
            get { return otherAnchor; }
            set { otherAnchor = value; }
        }
    }

    public class SpringJoint2D : AnchoredJoint2D
    {
        private bool autoDistance = true;
        private float springDistance = 1f;
        private float springDampingRatio = 0f;
        private float springFrequency = 10f;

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
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
        private bool hingeUseLimits;
        private JointAngleLimits2D hingeLimits;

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
    }

    public class SliderJoint2D : AnchoredJoint2D
    {
        private JointTranslationLimits2D sliderLimits;

        public JointTranslationLimits2D limits
        {
            get { return sliderLimits; }
            set { sliderLimits = value; }
        }
    }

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
