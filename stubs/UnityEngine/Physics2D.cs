// Stand-in for Unity's Physics2D: overlap queries over the colliders in the world, the layer collision matrix, ignored pairs, and the fixed-step simulation.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        // Every layer but "Ignore Raycast".
        private const int DefaultRaycastLayers = ~(1 << 2);

        internal static readonly Vector2 Gravity = new Vector2(0f, -9.81f);

        // ignoredLayers[a] has bit b set when layers a and b don't collide.
        private static readonly int[] ignoredLayers = new int[32];
        private static readonly HashSet<long> ignoredPairs = new HashSet<long>();

        public static bool changeStopsCallbacks { get; set; }

        // Clears the matrix, the ignored pairs and the settings; called when the host resets the world.
        internal static void Reset()
        {
            for (int i = 0; i < ignoredLayers.Length; i++)
            {
                ignoredLayers[i] = 0;
            }
            ignoredPairs.Clear();
            changeStopsCallbacks = false;
        }

        // --- Layer collision matrix and ignored pairs ---

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            if (!ValidLayer(layer1) || !ValidLayer(layer2))
            {
                return false;
            }
            return (ignoredLayers[layer1] & (1 << layer2)) != 0;
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (!ValidLayer(layer1) || !ValidLayer(layer2))
            {
                throw new System.ArgumentOutOfRangeException("layer1", "Layer numbers must be between 0 and 31.");
            }
            if (ignore)
            {
                ignoredLayers[layer1] |= 1 << layer2;
                ignoredLayers[layer2] |= 1 << layer1;
            }
            else
            {
                ignoredLayers[layer1] &= ~(1 << layer2);
                ignoredLayers[layer2] &= ~(1 << layer1);
            }
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null)
            {
                return;
            }
            long key = PairKey(collider1, collider2);
            if (ignore)
            {
                ignoredPairs.Add(key);
            }
            else
            {
                ignoredPairs.Remove(key);
            }
        }

        // For the simulation: true when the two colliders may not touch (layer matrix or IgnoreCollision).
        internal static bool IsCollisionIgnored(Collider2D collider1, Collider2D collider2)
        {
            if (GetIgnoreLayerCollision(collider1.gameObject.layer, collider2.gameObject.layer))
            {
                return true;
            }
            return ignoredPairs.Contains(PairKey(collider1, collider2));
        }

        private static long PairKey(Collider2D collider1, Collider2D collider2)
        {
            long a = collider1.GetInstanceID();
            long b = collider2.GetInstanceID();
            if (a > b)
            {
                long swap = a;
                a = b;
                b = swap;
            }
            return (a << 32) ^ (b & 0xffffffffL);
        }

        private static bool ValidLayer(int layer)
        {
            return layer >= 0 && layer < 32;
        }

        // --- Queries ---

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Query(layerMask, minDepth, maxDepth, c => c.OverlapPoint(point)).ToArray();
        }

        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(Query(layerMask, minDepth, maxDepth, c => c.OverlapPoint(point)), results);
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(Query(layerMask, minDepth, maxDepth, c => c.OverlapsCircle(point, radius)), results);
        }

        public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            Vector2 min = new Vector2(Mathf.Min(pointA.x, pointB.x), Mathf.Min(pointA.y, pointB.y));
            Vector2 max = new Vector2(Mathf.Max(pointA.x, pointB.x), Mathf.Max(pointA.y, pointB.y));
            return Fill(Query(layerMask, minDepth, maxDepth, c => c.OverlapsArea(min, max)), results);
        }

        // Enabled colliders on active objects in the mask and depth range that pass the test, nearest z first.
        private static List<Collider2D> Query(int layerMask, float minDepth, float maxDepth, System.Func<Collider2D, bool> test)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D collider in ActiveColliders())
            {
                int layer = collider.gameObject.layer;
                if (!ValidLayer(layer) || (layerMask & (1 << layer)) == 0)
                {
                    continue;
                }
                float z = collider.transform.position.z;
                if (z < minDepth || z > maxDepth)
                {
                    continue;
                }
                if (test(collider))
                {
                    found.Add(collider);
                }
            }
            // A stable sort keeps the world's order among equal depths.
            List<Collider2D> sorted = new List<Collider2D>(found.Count);
            foreach (Collider2D collider in found)
            {
                int at = sorted.Count;
                float z = collider.transform.position.z;
                while (at > 0 && sorted[at - 1].transform.position.z > z)
                {
                    at--;
                }
                sorted.Insert(at, collider);
            }
            return sorted;
        }

        private static int Fill(List<Collider2D> found, Collider2D[] results)
        {
            if (results == null)
            {
                return 0;
            }
            int count = Mathf.Min(found.Count, results.Length);
            for (int i = 0; i < count; i++)
            {
                results[i] = found[i];
            }
            return count;
        }

        // Colliders that take part in physics: enabled, on an active object.
        internal static List<Collider2D> ActiveColliders()
        {
            List<Collider2D> result = new List<Collider2D>();
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (collider != null && collider.enabled && collider.gameObject.activeInHierarchy)
                {
                    result.Add(collider);
                }
            }
            return result;
        }

        // --- Simulation, called by the player loop once per fixed step after FixedUpdate ---

        internal static void Simulate(float step)
        {
            if (step <= 0f)
            {
                return;
            }

            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body != null && body.gameObject.activeInHierarchy)
                {
                    bodies.Add(body);
                }
            }

            // 1. Joints: constrain connected bodies (a later issue).

            // 2. Integrate: forces, gravity, drag, then move the transforms.
            foreach (Rigidbody2D body in bodies)
            {
                body.Integrate(step);
            }

            // 3. Contacts: push dynamic bodies out of solid static or kinematic ones (a later issue).

            // 4. Messages: OnTriggerEnter2D/Stay2D/Exit2D and OnCollisionEnter2D/Stay2D/Exit2D from the overlaps (a later issue).
        }
    }
}
