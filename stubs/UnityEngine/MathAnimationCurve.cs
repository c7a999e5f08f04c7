// Stand-in for Unity's AnimationCurve and Keyframe: keys evaluated by straight lines between them.
namespace UnityEngine
{
    /// <summary>
    /// Interpolates linearly between keys, unlike Unity's tangent-based curves; with no way here to
    /// add keys, every curve evaluates to 0.
    /// </summary>
    internal struct Keyframe
    {
        public float time;
        public float value;
    }

    public class AnimationCurve
    {
        private Keyframe[] m_Keys;

        public AnimationCurve()
        {
            m_Keys = new Keyframe[0];
        }

        // Clamped to the first and last keys; 0 with no keys.
        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0)
            {
                return 0f;
            }
            if (time <= m_Keys[0].time)
            {
                return m_Keys[0].value;
            }
            if (time >= m_Keys[n - 1].time)
            {
                return m_Keys[n - 1].value;
            }
            for (int i = 1; i < n; i++)
            {
                if (time <= m_Keys[i].time)
                {
                    Keyframe a = m_Keys[i - 1];
                    Keyframe b = m_Keys[i];
                    float span = b.time - a.time;
                    float t = span > 0f ? (time - a.time) / span : 1f;
                    return a.value + (b.value - a.value) * t;
                }
            }
            return m_Keys[n - 1].value;
        }
    }
}
