// Stand-in for Unity's 2D colliders: shapes from the transform, bounds and point/circle/area overlap tests.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The constructor is internal and the class keeps no friction or bounciness values, unlike
    /// Unity, where new PhysicsMaterial2D() is public and both values can be set.
    /// </summary>
    public class PhysicsMaterial2D : Object
    {
        internal PhysicsMaterial2D()
        {
        }
    }

    public class Collider2D : Behaviour
    {
        private bool trigger;
        private Vector2 colliderOffset;
        private PhysicsMaterial2D material;

        public bool isTrigger
        {
            get { return trigger; }
            set { trigger = value; }
        }

        public Vector2 offset
        {
            get { return colliderOffset; }
            set { colliderOffset = value; }
        }

        public PhysicsMaterial2D sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }

        // The Rigidbody2D on this object or the nearest parent.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                    t = t.parent;
                }
                return null;
            }
        }

        // World-space axis-aligned bounds; z is the transform's, with no depth.
        public Bounds bounds
        {
            get
            {
                Vector2 min;
                Vector2 max;
                GetWorldBox(out min, out max);
                float z = transform.position.z;
                Vector3 center = new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, z);
                Vector3 size = new Vector3(max.x - min.x, max.y - min.y, 0f);
                return new Bounds(center, size);
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Vector2[] polygon = GetWorldPolygon();
            if (polygon == null)
            {
                Vector2 center;
                float radius;
                GetWorldCircle(out center, out radius);
                return (point - center).sqrMagnitude <= radius * radius;
            }
            return PolygonContains(polygon, point);
        }

        // --- Shape, for the queries and the simulation ---

        // The shape's outline in world space, or null for a circle.
        internal virtual Vector2[] GetWorldPolygon()
        {
            return new Vector2[] { (Vector2)transform.TransformPoint(offset) };
        }

        internal virtual void GetWorldCircle(out Vector2 center, out float radius)
        {
            center = transform.TransformPoint(offset);
            radius = 0f;
        }

        // The shape as convex pieces in world space, for contacts: the outline itself (null for a circle) unless it is split.
        internal virtual List<Vector2[]> GetWorldPieces()
        {
            return new List<Vector2[]> { GetWorldPolygon() };
        }

        internal void GetWorldBox(out Vector2 min, out Vector2 max)
        {
            Vector2[] polygon = GetWorldPolygon();
            if (polygon == null)
            {
                Vector2 center;
                float radius;
                GetWorldCircle(out center, out radius);
                min = new Vector2(center.x - radius, center.y - radius);
                max = new Vector2(center.x + radius, center.y + radius);
                return;
            }
            min = polygon[0];
            max = polygon[0];
            for (int i = 1; i < polygon.Length; i++)
            {
                min = new Vector2(Mathf.Min(min.x, polygon[i].x), Mathf.Min(min.y, polygon[i].y));
                max = new Vector2(Mathf.Max(max.x, polygon[i].x), Mathf.Max(max.y, polygon[i].y));
            }
        }

        internal bool OverlapsCircle(Vector2 center, float radius)
        {
            Vector2[] polygon = GetWorldPolygon();
            if (polygon == null)
            {
                Vector2 ownCenter;
                float ownRadius;
                GetWorldCircle(out ownCenter, out ownRadius);
                float reach = ownRadius + radius;
                return (center - ownCenter).sqrMagnitude <= reach * reach;
            }
            if (PolygonContains(polygon, center))
            {
                return true;
            }
            for (int i = 0; i < polygon.Length; i++)
            {
                Vector2 a = polygon[i];
                Vector2 b = polygon[(i + 1) % polygon.Length];
                if ((ClosestOnSegment(a, b, center) - center).sqrMagnitude <= radius * radius)
                {
                    return true;
                }
            }
            return false;
        }

        // Overlap with the world-aligned rectangle min..max.
        internal bool OverlapsArea(Vector2 min, Vector2 max)
        {
            Vector2[] polygon = GetWorldPolygon();
            if (polygon == null)
            {
                Vector2 center;
                float radius;
                GetWorldCircle(out center, out radius);
                Vector2 closest = new Vector2(Mathf.Clamp(center.x, min.x, max.x), Mathf.Clamp(center.y, min.y, max.y));
                return (closest - center).sqrMagnitude <= radius * radius;
            }
            Vector2[] rect = new Vector2[] { min, new Vector2(max.x, min.y), max, new Vector2(min.x, max.y) };
            foreach (Vector2 p in polygon)
            {
                if (p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y)
                {
                    return true;
                }
            }
            foreach (Vector2 p in rect)
            {
                if (PolygonContains(polygon, p))
                {
                    return true;
                }
            }
            for (int i = 0; i < polygon.Length; i++)
            {
                for (int j = 0; j < rect.Length; j++)
                {
                    if (SegmentsCross(polygon[i], polygon[(i + 1) % polygon.Length], rect[j], rect[(j + 1) % rect.Length]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // Even-odd test; points on the outline count as inside.
        internal static bool PolygonContains(Vector2[] polygon, Vector2 point)
        {
            if (polygon.Length == 1)
            {
                return polygon[0] == point;
            }
            bool inside = false;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                Vector2 a = polygon[i];
                Vector2 b = polygon[j];
                if ((ClosestOnSegment(a, b, point) - point).sqrMagnitude < 1e-12f)
                {
                    return true;
                }
                if ((a.y > point.y) != (b.y > point.y))
                {
                    float x = a.x + (point.y - a.y) / (b.y - a.y) * (b.x - a.x);
                    if (point.x < x)
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }

        internal static Vector2 ClosestOnSegment(Vector2 a, Vector2 b, Vector2 p)
        {
            Vector2 ab = b - a;
            float lengthSqr = ab.sqrMagnitude;
            if (lengthSqr <= 0f)
            {
                return a;
            }
            float t = Mathf.Clamp01(Vector2.Dot(p - a, ab) / lengthSqr);
            return a + ab * t;
        }

        internal static bool SegmentsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float d1 = Cross(d - c, a - c);
            float d2 = Cross(d - c, b - c);
            float d3 = Cross(b - a, c - a);
            float d4 = Cross(b - a, d - a);
            return ((d1 > 0f && d2 < 0f) || (d1 < 0f && d2 > 0f)) && ((d3 > 0f && d4 < 0f) || (d3 < 0f && d4 > 0f));
        }

        internal static float Cross(Vector2 a, Vector2 b)
        {
            return a.x * b.y - a.y * b.x;
        }

        internal Vector2[] TransformPoints(IList<Vector2> localPoints)
        {
            Transform t = transform;
            Vector2[] result = new Vector2[localPoints.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = t.TransformPoint(localPoints[i] + colliderOffset);
            }
            return result;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        private Vector2 boxSize = new Vector2(1f, 1f);

        public Vector2 size
        {
            get { return boxSize; }
            set { boxSize = value; }
        }

        internal override Vector2[] GetWorldPolygon()
        {
            float x = boxSize.x * 0.5f;
            float y = boxSize.y * 0.5f;
            return TransformPoints(new Vector2[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) });
        }
    }

    public class CircleCollider2D : Collider2D
    {
        private float circleRadius = 0.5f;

        public float radius
        {
            get { return circleRadius; }
            set { circleRadius = value; }
        }

        internal override Vector2[] GetWorldPolygon()
        {
            return null;
        }

        internal override void GetWorldCircle(out Vector2 center, out float radius)
        {
            Vector3 scale = transform.lossyScale;
            center = transform.TransformPoint(offset);
            radius = circleRadius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        // A regular pentagon until points are set, as an added polygon collider starts with.
        private Vector2[] polygonPoints = new Vector2[]
        {
            new Vector2(0f, 0.5f),
            new Vector2(-0.4755283f, 0.1545085f),
            new Vector2(-0.2938926f, -0.4045085f),
            new Vector2(0.2938926f, -0.4045085f),
            new Vector2(0.4755283f, 0.1545085f),
        };

        // The outline split into convex pieces, made when first needed after the points are set.
        private List<Vector2[]> convexPieces;

        public Vector2[] points
        {
            get { return (Vector2[])polygonPoints.Clone(); }
            set
            {
                polygonPoints = value == null ? new Vector2[0] : (Vector2[])value.Clone();
                convexPieces = null;
            }
        }

        internal override Vector2[] GetWorldPolygon()
        {
            if (polygonPoints.Length == 0)
            {
                return base.GetWorldPolygon();
            }
            return TransformPoints(polygonPoints);
        }

        // A concave outline (a 'U') meets others piece by piece, not as its convex hull.
        internal override List<Vector2[]> GetWorldPieces()
        {
            if (polygonPoints.Length < 4)
            {
                return base.GetWorldPieces();
            }
            if (convexPieces == null)
            {
                List<Vector2> outline = new List<Vector2>(polygonPoints);
                if (SignedArea(outline) < 0f)
                {
                    outline.Reverse();
                }
                convexPieces = new List<Vector2[]>();
                Split(outline, convexPieces);
            }
            List<Vector2[]> result = new List<Vector2[]>(convexPieces.Count);
            foreach (Vector2[] piece in convexPieces)
            {
                result.Add(TransformPoints(piece));
            }
            return result;
        }

        private static float SignedArea(List<Vector2> polygon)
        {
            float twice = 0f;
            for (int i = 0; i < polygon.Count; i++)
            {
                Vector2 a = polygon[i];
                Vector2 b = polygon[(i + 1) % polygon.Count];
                twice += a.x * b.y - b.x * a.y;
            }
            return twice * 0.5f;
        }

        // Turn at corner i of a counter-clockwise outline from a to b to c: negative where it bends inwards (a reflex corner).
        private static float Turn(Vector2 a, Vector2 b, Vector2 c)
        {
            return Cross(b - a, c - b);
        }

        // Cuts a counter-clockwise outline at its first reflex corner along a diagonal to another corner (one that leaves the corner
        // convex on both sides when there is one) and splits both halves again, until every piece is convex.
        private static void Split(List<Vector2> polygon, List<Vector2[]> pieces)
        {
            int n = polygon.Count;
            for (int i = 0; i < n; i++)
            {
                Vector2 previous = polygon[(i + n - 1) % n];
                Vector2 corner = polygon[i];
                Vector2 next = polygon[(i + 1) % n];
                if (Turn(previous, corner, next) >= -1e-6f)
                {
                    continue;
                }
                int cut = -1;
                for (int k = 2; k < n - 1; k++)
                {
                    int j = (i + k) % n;
                    if (!IsDiagonal(polygon, i, j))
                    {
                        continue;
                    }
                    if (cut < 0)
                    {
                        cut = j;
                    }
                    if (Turn(polygon[j], corner, next) >= -1e-6f && Turn(previous, corner, polygon[j]) >= -1e-6f)
                    {
                        cut = j;
                        break;
                    }
                }
                if (cut < 0)
                {
                    break;
                }
                List<Vector2> first = new List<Vector2>();
                List<Vector2> second = new List<Vector2>();
                for (int k = i; k != cut; k = (k + 1) % n)
                {
                    first.Add(polygon[k]);
                }
                first.Add(polygon[cut]);
                for (int k = cut; k != i; k = (k + 1) % n)
                {
                    second.Add(polygon[k]);
                }
                second.Add(corner);
                Split(first, pieces);
                Split(second, pieces);
                return;
            }
            pieces.Add(polygon.ToArray());
        }

        // Corners i and j are joined inside the outline: the cut crosses no edge and its middle lies inside.
        private static bool IsDiagonal(List<Vector2> polygon, int i, int j)
        {
            Vector2 a = polygon[i];
            Vector2 b = polygon[j];
            for (int k = 0; k < polygon.Count; k++)
            {
                int l = (k + 1) % polygon.Count;
                if (k != i && k != j && l != i && l != j && SegmentsCross(a, b, polygon[k], polygon[l]))
                {
                    return false;
                }
            }
            return PolygonContains(polygon.ToArray(), (a + b) * 0.5f);
        }
    }
}
