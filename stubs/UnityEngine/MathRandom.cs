// Stand-in for Unity's Random: a seedable System.Random behind Unity's static API.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random(0);

        // Called by the host when it resets the world.
        internal static void Reset(int seed)
        {
            rng = new System.Random(seed);
        }

        // In 0..1, both ends included.
        public static float value
        {
            get { return rng.Next(0, 0x1000001) / (float)0x1000000; }
        }

        // max exclusive; min when the range is empty; for max < min a value in (max, min].
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return rng.Next(min, max);
            }
            if (min > max)
            {
                return rng.Next(max, min) + 1;
            }
            return min;
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    float x = Range(-1f, 1f);
                    float y = Range(-1f, 1f);
                    if (x * x + y * y <= 1f)
                    {
                        return new Vector2(x, y);
                    }
                }
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    float sqr = p.sqrMagnitude;
                    if (sqr <= 1f && sqr > 1E-06f)
                    {
                        return p / (float)System.Math.Sqrt(sqr);
                    }
                }
            }
        }
    }
}
