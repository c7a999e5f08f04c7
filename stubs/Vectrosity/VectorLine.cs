// Stand-in for the Vectrosity line library (VectorLine, LineType, Joins): keeps a line's points, segment colours and widths, and draw
// range; Draw3D builds the line's mesh (a quad a segment, its width in screen pixels through the 3D camera) on a GameObject of its own,
// redrawing only the segments in the draw range, as the library does; Destroy removes that object.
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous
    }

    public enum Joins
    {
        Weld
    }

    public class VectorLine
    {
        internal static Camera camera3D;
        public static int vectorLayer3D;

        private Vector3[] points;
        private Color[] colors;
        private float[] widths;
        private Vector3[] vertices;
        private GameObject lineObject;

        private string name;
        private LineType lineType;
        private Joins joins;

        public Material material;
        // Unset (-1), the line's object goes on vectorLayer3D.
        public int layer = -1;
        public int sortingOrder;
        public int sortingLayerID;
        // When set, the points are in this transform's space.
        public Transform drawTransform;
        // The segments Draw3D redraws, first and last (inclusive), clamped to the line.
        public int minDrawIndex;
        public int maxDrawIndex;

        // The line keeps the caller's array, so points written into it later are drawn.
        public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType, Joins joins)
        {
            this.name = name;
            this.points = points;
            this.material = material;
            this.lineType = lineType;
            this.joins = joins;
            int segments = points.Length > 1 ? points.Length - 1 : 0;
            colors = new Color[segments];
            widths = new float[segments];
            vertices = new Vector3[segments * 4];
            for (int i = 0; i < segments; i++)
            {
                colors[i] = Color.white;
                widths[i] = width;
            }
            maxDrawIndex = segments - 1;
        }

        public Vector3[] points3
        {
            get { return points; }
        }

        // The object holding the drawn mesh; null until the first Draw3D and after Destroy.
        public GameObject vectorObject
        {
            get { return lineObject; }
        }

        public static void SetCamera3D(Camera camera)
        {
            camera3D = camera;
        }

        // Colours segments startIndex..endIndex (inclusive), clamped to the line.
        public void SetColor(Color color, int startIndex, int endIndex)
        {
            int start = Mathf.Max(startIndex, 0);
            int end = Mathf.Min(endIndex, colors.Length - 1);
            for (int i = start; i <= end; i++)
            {
                colors[i] = color;
            }
        }

        public Color GetColor(int index)
        {
            return colors[index];
        }

        // Sets every segment's width.
        public void SetWidth(float width)
        {
            for (int i = 0; i < widths.Length; i++)
            {
                widths[i] = width;
            }
        }

        // Sets one segment's width; an index off the line is ignored.
        public void SetWidth(float width, int index)
        {
            if (index >= 0 && index < widths.Length)
            {
                widths[index] = width;
            }
        }

        public float GetWidth(int index)
        {
            return widths[index];
        }

        public void Draw3D()
        {
            if (lineObject == null)
            {
                lineObject = new GameObject(name);
                lineObject.AddComponent<MeshFilter>();
                lineObject.AddComponent<MeshRenderer>();
            }
            lineObject.layer = layer >= 0 ? layer : vectorLayer3D;
            MeshRenderer renderer = lineObject.GetComponent<MeshRenderer>();
            renderer.material = material;
            renderer.sortingOrder = sortingOrder;
            renderer.sortingLayerID = sortingLayerID;

            int end = Mathf.Min(maxDrawIndex, colors.Length - 1);
            for (int i = Mathf.Max(minDrawIndex, 0); i <= end; i++)
            {
                Quad(i);
            }

            Mesh mesh = lineObject.GetComponent<MeshFilter>().mesh;
            mesh.vertices = vertices;
            if (mesh.triangles.Length != colors.Length * 6)
            {
                int[] triangles = new int[colors.Length * 6];
                for (int i = 0; i < colors.Length; i++)
                {
                    int v = i * 4;
                    triangles[i * 6] = v;
                    triangles[i * 6 + 1] = v + 1;
                    triangles[i * 6 + 2] = v + 2;
                    triangles[i * 6 + 3] = v + 2;
                    triangles[i * 6 + 4] = v + 1;
                    triangles[i * 6 + 5] = v + 3;
                }
                mesh.triangles = triangles;
            }
        }

        // The four world corners of one segment: its ends moved half its width to each side, in screen space.
        private void Quad(int segment)
        {
            Vector3 from = points[segment];
            Vector3 to = points[segment + 1];
            if (drawTransform != null)
            {
                from = drawTransform.TransformPoint(from);
                to = drawTransform.TransformPoint(to);
            }
            Vector3 screenFrom = camera3D != null ? camera3D.WorldToScreenPoint(from) : from;
            Vector3 screenTo = camera3D != null ? camera3D.WorldToScreenPoint(to) : to;
            Vector2 along = ((Vector2)(screenTo - screenFrom)).normalized;
            Vector3 side = new Vector3(-along.y, along.x, 0f) * (widths[segment] / 2f);
            Vector3[] corners = { screenFrom + side, screenFrom - side, screenTo + side, screenTo - side };
            for (int i = 0; i < 4; i++)
            {
                vertices[segment * 4 + i] = camera3D != null ? camera3D.ScreenToWorldPoint(corners[i]) : corners[i];
            }
        }

        public static void Destroy(ref VectorLine line)
        {
            if (line != null && line.lineObject != null)
            {
                Object.Destroy(line.lineObject);
            }
            line = null;
        }

        // Destroys the line and the given GameObject.
        public static void Destroy(ref VectorLine line, GameObject go)
        {
            Destroy(ref line);
            if (go != null)
            {
                Object.Destroy(go);
            }
        }
    }
}
