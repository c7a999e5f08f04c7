// Stand-in for Unity's Physics2D: overlap queries over the colliders in the world, the layer collision matrix, ignored pairs, and the fixed-step
// simulation (bodies moved, dynamic bodies pushed out of solids, trigger and collision messages).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        // Every layer but "Ignore Raycast".
        private const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>
        /// Gravity is fixed here, unlike Unity's Physics2D.gravity, which scripts can set.
        /// </summary>
        internal static readonly Vector2 Gravity = new Vector2(0f, -9.81f);

        // ignoredLayers[a] has bit b set when layers a and b don't collide.
        private static readonly int[] ignoredLayers = new int[32];
        private static readonly HashSet<long> ignoredPairs = new HashSet<long>();

        /// <summary>
        /// This stub only keeps the value and the simulation never reads it, while in Unity it
        /// makes a change to a collider during a callback stop the remaining callbacks.
        /// </summary>
        public static bool changeStopsCallbacks { get; set; }

        static Physics2D()
        {
            Reset();
        }

        // Sets the project's matrix again, clears the ignored pairs, contacts and settings; called when the host resets the world.
        internal static void Reset()
        {
            for (int i = 0; i < ignoredLayers.Length; i++)
            {
                ignoredLayers[i] = 0;
            }
            LayerMatrix.Apply();
            ignoredPairs.Clear();
            touching.Clear();
            Physics.Reset();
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

        /// <summary>
        /// This is internal here, while Unity's Physics2D.IgnoreLayerCollision is public to
        /// scripts.
        /// </summary>
        internal static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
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

            // 1. Integrate: forces, gravity and drag; the joints constrain the connected bodies' velocities; then the transforms move.
            foreach (Rigidbody2D body in bodies)
            {
                body.ApplyForces(step);
            }
            Joint2D.Solve(step);
            foreach (Rigidbody2D body in bodies)
            {
                body.Move(step);
            }

            // 2. Contacts: a dynamic body is pushed out of the solids it overlaps and stops moving into them.
            List<Collider2D> colliders = ActiveColliders();
            Dictionary<Collider2D, Rigidbody2D> bodyOf = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D collider in colliders)
            {
                bodyOf[collider] = collider.attachedRigidbody;
            }
            List<Contact> solids = new List<Contact>();
            List<Contact> triggers = new List<Contact>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    Rigidbody2D bodyA = bodyOf[a];
                    Rigidbody2D bodyB = bodyOf[b];
                    // Colliders of one body, or with no body at all, never meet.
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || IsCollisionIgnored(a, b))
                    {
                        continue;
                    }
                    Contact contact = new Contact(a, b, bodyA, bodyB, a.isTrigger || b.isTrigger);
                    if (contact.Trigger)
                    {
                        triggers.Add(contact);
                    }
                    else if (IsDynamic(bodyA) || IsDynamic(bodyB))
                    {
                        solids.Add(contact);
                    }
                }
            }

            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            foreach (Contact contact in solids)
            {
                if (contact.Detect())
                {
                    now[contact.Key] = contact;
                }
            }
            for (int pass = 0; pass < SolverPasses; pass++)
            {
                foreach (Contact contact in solids)
                {
                    contact.Resolve(pass == 0);
                }
            }
            foreach (Contact contact in triggers)
            {
                if (contact.Overlaps())
                {
                    now[contact.Key] = contact;
                }
            }

            // 3. Messages: pairs that stopped touching exit (unless a collider went away: then nothing is sent), new ones
            // enter, the others stay.
            List<Contact> exits = new List<Contact>();
            foreach (KeyValuePair<long, Contact> pair in touching)
            {
                // Unity, with Physics2D.callbacksOnDisable on by default, sends the exit callbacks
                // when a collider is disabled, while this stub sends none for a pair whose
                // collider is destroyed, disabled or deactivated.
                if (!now.ContainsKey(pair.Key) && pair.Value.StillPresent())
                {
                    exits.Add(pair.Value);
                }
            }
            List<Contact> enters = new List<Contact>();
            List<Contact> stays = new List<Contact>();
            foreach (KeyValuePair<long, Contact> pair in now)
            {
                (touching.ContainsKey(pair.Key) ? stays : enters).Add(pair.Value);
            }
            touching.Clear();
            foreach (KeyValuePair<long, Contact> pair in now)
            {
                touching[pair.Key] = pair.Value;
            }
            exits.ForEach(t => t.Send("Exit"));
            enters.ForEach(t => t.Send("Enter"));
            stays.ForEach(t => t.Send("Stay"));

            // The 3D bodies and triggers step with the 2D ones.
            Physics.Simulate(step);
        }

        /// <summary>
        /// Each step makes four position passes, and only the first also changes velocities, unlike
        /// Unity's default of eight velocity and three position iterations.
        /// </summary>
        private const int SolverPasses = 4;
        // Solids closer than this count as touching, so a body at rest keeps its contact.
        private const float ContactSkin = 0.01f;
        private const float Friction = 0.4f;

        // The pairs touching after the last fixed step, by collider pair and kind.
        private static readonly Dictionary<long, Contact> touching = new Dictionary<long, Contact>();

        private static bool IsDynamic(Rigidbody2D body)
        {
            return body != null && !body.isKinematic;
        }

        // Overlap depth of two colliders where a convex piece of each overlaps most (negative: their gap), with those pieces
        // (null for a circle); the normal points from a to b.
        internal static float Penetration(Collider2D a, Collider2D b, out Vector2 normal, out Vector2[] pieceA, out Vector2[] pieceB)
        {
            Vector2 centerA, centerB;
            float radiusA, radiusB;
            a.GetWorldCircle(out centerA, out radiusA);
            b.GetWorldCircle(out centerB, out radiusB);
            float best = float.NegativeInfinity;
            normal = Vector2.up;
            pieceA = null;
            pieceB = null;
            foreach (Vector2[] polyA in a.GetWorldPieces())
            {
                foreach (Vector2[] polyB in b.GetWorldPieces())
                {
                    Vector2 n;
                    float depth = Penetration(polyA, centerA, radiusA, polyB, centerB, radiusB, out n);
                    if (depth > best)
                    {
                        best = depth;
                        normal = n;
                        pieceA = polyA;
                        pieceB = polyB;
                    }
                }
            }
            return best;
        }

        // Overlap depth of two convex shapes along the axis where it is least, by separating axes.
        private static float Penetration(Vector2[] polyA, Vector2 centerA, float radiusA, Vector2[] polyB, Vector2 centerB, float radiusB, out Vector2 normal)
        {
            if (polyA == null && polyB == null)
            {
                Vector2 d = centerB - centerA;
                float distance = d.magnitude;
                normal = distance > 1e-6f ? d / distance : Vector2.up;
                return radiusA + radiusB - distance;
            }

            List<Vector2> axes = new List<Vector2> { Vector2.right, Vector2.up };
            AddEdgeNormals(polyA, axes);
            AddEdgeNormals(polyB, axes);
            if (polyA == null || polyB == null)
            {
                Vector2[] polygon = polyA ?? polyB;
                Vector2 center = polyA == null ? centerA : centerB;
                Vector2 nearest = polygon[0];
                foreach (Vector2 p in polygon)
                {
                    if ((p - center).sqrMagnitude < (nearest - center).sqrMagnitude)
                    {
                        nearest = p;
                    }
                }
                if ((nearest - center).sqrMagnitude > 1e-12f)
                {
                    axes.Add((nearest - center).normalized);
                }
            }

            float best = float.PositiveInfinity;
            normal = Vector2.up;
            foreach (Vector2 axis in axes)
            {
                float minA, maxA, minB, maxB;
                Project(polyA, centerA, radiusA, axis, out minA, out maxA);
                Project(polyB, centerB, radiusB, axis, out minB, out maxB);
                float overlap = Mathf.Min(maxA, maxB) - Mathf.Max(minA, minB);
                if (overlap < best)
                {
                    best = overlap;
                    normal = minB + maxB >= minA + maxA ? axis : -axis;
                }
            }
            return best;
        }

        private static void AddEdgeNormals(Vector2[] polygon, List<Vector2> axes)
        {
            if (polygon == null)
            {
                return;
            }
            for (int i = 0; i < polygon.Length && polygon.Length > 1; i++)
            {
                Vector2 edge = polygon[(i + 1) % polygon.Length] - polygon[i];
                if (edge.sqrMagnitude > 1e-12f)
                {
                    axes.Add(new Vector2(-edge.y, edge.x).normalized);
                }
            }
        }

        private static void Project(Vector2[] polygon, Vector2 center, float radius, Vector2 axis, out float min, out float max)
        {
            if (polygon == null)
            {
                float c = Vector2.Dot(center, axis);
                min = c - radius;
                max = c + radius;
                return;
            }
            min = float.PositiveInfinity;
            max = float.NegativeInfinity;
            foreach (Vector2 p in polygon)
            {
                float d = Vector2.Dot(p, axis);
                min = Mathf.Min(min, d);
                max = Mathf.Max(max, d);
            }
        }

        // Where two overlapping pieces meet: the corners of each inside the other, else the middle of their common box.
        private static Vector2 ContactPoint(Collider2D a, Collider2D b, Vector2 normal, Vector2[] polyA, Vector2[] polyB)
        {
            Vector2 center;
            float radius;
            if (polyB == null)
            {
                b.GetWorldCircle(out center, out radius);
                return center - normal * radius;
            }
            if (polyA == null)
            {
                a.GetWorldCircle(out center, out radius);
                return center + normal * radius;
            }
            Vector2 sum = Vector2.zero;
            int count = 0;
            foreach (Vector2 p in polyB)
            {
                if (Collider2D.PolygonContains(polyA, p))
                {
                    sum += p;
                    count++;
                }
            }
            foreach (Vector2 p in polyA)
            {
                if (Collider2D.PolygonContains(polyB, p))
                {
                    sum += p;
                    count++;
                }
            }
            if (count > 0)
            {
                return sum / count;
            }
            Vector2 minA, maxA, minB, maxB;
            a.GetWorldBox(out minA, out maxA);
            b.GetWorldBox(out minB, out maxB);
            return new Vector2(
                (Mathf.Max(minA.x, minB.x) + Mathf.Min(maxA.x, maxB.x)) * 0.5f,
                (Mathf.Max(minA.y, minB.y) + Mathf.Min(maxA.y, maxB.y)) * 0.5f);
        }

        // Two colliders that may touch, and what they saw when they did.
        private sealed class Contact
        {
            internal readonly Collider2D A;
            internal readonly Collider2D B;
            private readonly Rigidbody2D bodyA;
            private readonly Rigidbody2D bodyB;
            internal readonly bool Trigger;
            private Vector2 normal = Vector2.up;
            private Vector2 point;
            private Vector2 velocityA;
            private Vector2 velocityB;

            internal Contact(Collider2D a, Collider2D b, Rigidbody2D bodyA, Rigidbody2D bodyB, bool trigger)
            {
                A = a;
                B = b;
                this.bodyA = bodyA;
                this.bodyB = bodyB;
                Trigger = trigger;
            }

            internal long Key
            {
                get { return PairKey(A, B) * 2 + (Trigger ? 1 : 0); }
            }

            // Triggers: do the shapes overlap (touching counts)?
            internal bool Overlaps()
            {
                Vector2[] pieceA, pieceB;
                return BoxesMeet(0f) && Penetration(A, B, out normal, out pieceA, out pieceB) >= 0f;
            }

            // Solids: touching (within the skin)? Keeps the contact and the velocities from before it is resolved.
            internal bool Detect()
            {
                Vector2[] pieceA, pieceB;
                if (!BoxesMeet(ContactSkin) || Penetration(A, B, out normal, out pieceA, out pieceB) < -ContactSkin)
                {
                    return false;
                }
                point = ContactPoint(A, B, normal, pieceA, pieceB);
                velocityA = bodyA != null ? bodyA.GetPointVelocity(point) : Vector2.zero;
                velocityB = bodyB != null ? bodyB.GetPointVelocity(point) : Vector2.zero;
                return true;
            }

            private bool BoxesMeet(float skin)
            {
                Vector2 minA, maxA, minB, maxB;
                A.GetWorldBox(out minA, out maxA);
                B.GetWorldBox(out minB, out maxB);
                return minA.x <= maxB.x + skin && minB.x <= maxA.x + skin && minA.y <= maxB.y + skin && minB.y <= maxA.y + skin;
            }

            // Moves the dynamic bodies apart (shared by their masses) and takes away the speed with which they close.
            internal void Resolve(bool withVelocity)
            {
                float inverseA = IsDynamic(bodyA) ? 1f / bodyA.mass : 0f;
                float inverseB = IsDynamic(bodyB) ? 1f / bodyB.mass : 0f;
                if (inverseA + inverseB <= 0f)
                {
                    return;
                }
                Vector2 n = Vector2.up;
                Vector2[] pieceA = null, pieceB = null;
                float depth = BoxesMeet(0f) ? Penetration(A, B, out n, out pieceA, out pieceB) : 0f;
                if (depth <= 0f)
                {
                    return;
                }
                Vector2 at = ContactPoint(A, B, n, pieceA, pieceB);
                Vector2 move = n * (depth / (inverseA + inverseB));
                if (inverseA > 0f)
                {
                    bodyA.position -= move * inverseA;
                }
                if (inverseB > 0f)
                {
                    bodyB.position += move * inverseB;
                }
                if (!withVelocity)
                {
                    return;
                }
                Vector2 closing = PointVelocity(bodyB, at) - PointVelocity(bodyA, at);
                float along = Vector2.Dot(closing, n);
                if (along >= 0f)
                {
                    return;
                }
                Vector2 tangent = closing - n * along;
                float sliding = tangent.magnitude;
                float push = -along / InverseMassAt(at, n);
                Vector2 impulse = n * push;
                if (sliding > 1e-6f)
                {
                    tangent /= sliding;
                    impulse -= tangent * Mathf.Min(sliding / InverseMassAt(at, tangent), Friction * push);
                }
                Apply(bodyA, inverseA, at, -impulse);
                Apply(bodyB, inverseB, at, impulse);
            }

            // Inverse effective mass of both bodies at the point along the direction.
            private float InverseMassAt(Vector2 at, Vector2 direction)
            {
                return InverseMass(bodyA, at, direction) + InverseMass(bodyB, at, direction);
            }

            private static float InverseMass(Rigidbody2D body, Vector2 at, Vector2 direction)
            {
                if (!IsDynamic(body))
                {
                    return 0f;
                }
                float result = 1f / body.mass;
                float inertia = body.inertia;
                if (!body.fixedAngle && inertia > 0f)
                {
                    Vector2 arm = at - body.worldCenterOfMass;
                    float cross = arm.x * direction.y - arm.y * direction.x;
                    result += cross * cross / inertia;
                }
                return result;
            }

            private static Vector2 PointVelocity(Rigidbody2D body, Vector2 at)
            {
                return body != null ? body.GetPointVelocity(at) : Vector2.zero;
            }

            private static void Apply(Rigidbody2D body, float inverseMass, Vector2 at, Vector2 impulse)
            {
                if (inverseMass <= 0f)
                {
                    return;
                }
                body.velocity += impulse * inverseMass;
                float inertia = body.inertia;
                if (!body.fixedAngle && inertia > 0f)
                {
                    Vector2 arm = at - body.worldCenterOfMass;
                    body.angularVelocity += (arm.x * impulse.y - arm.y * impulse.x) / inertia * Mathf.Rad2Deg;
                }
            }

            // Both colliders still take part (not destroyed, disabled or deactivated).
            internal bool StillPresent()
            {
                return A != null && B != null && A.enabled && B.enabled && A.gameObject.activeInHierarchy && B.gameObject.activeInHierarchy;
            }

            // OnTrigger{phase}2D or OnCollision{phase}2D to each collider's object, about the other.
            internal void Send(string phase)
            {
                if (Trigger)
                {
                    Messages.Send(A.gameObject, "OnTrigger" + phase + "2D", B, SendMessageOptions.DontRequireReceiver, true);
                    if (B != null && A != null)
                    {
                        Messages.Send(B.gameObject, "OnTrigger" + phase + "2D", A, SendMessageOptions.DontRequireReceiver, true);
                    }
                    return;
                }
                bool touchingNow = phase != "Exit";
                Vector2 velocityOfA = touchingNow ? velocityA : PointVelocity(bodyA, point);
                Vector2 velocityOfB = touchingNow ? velocityB : PointVelocity(bodyB, point);
                ContactPoint2D[] toA = touchingNow ? new[] { new ContactPoint2D(point, -normal) } : null;
                ContactPoint2D[] toB = touchingNow ? new[] { new ContactPoint2D(point, normal) } : null;
                Messages.Send(A.gameObject, "OnCollision" + phase + "2D", new Collision2D(B, bodyB, velocityOfA - velocityOfB, toA), SendMessageOptions.DontRequireReceiver, true);
                if (B != null && A != null)
                {
                    Messages.Send(B.gameObject, "OnCollision" + phase + "2D", new Collision2D(A, bodyA, velocityOfB - velocityOfA, toB), SendMessageOptions.DontRequireReceiver, true);
                }
            }
        }
    }
}
