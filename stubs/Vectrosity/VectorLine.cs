// Stand-in for the Vectrosity line library: draws nothing; keeps a line's points, segment colours and widths, and draw range.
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
        private int drawCount;

        private string name;
        private LineType lineType;
        private Joins joins;

        public Material material;
        public int layer;
        public int sortingOrder;
        public int sortingLayerID;
        public Transform drawTransform;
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
            for (int i = 0; i < segments; i++)
            {
                colors[i] = Color.white;
                widths[i] = width;
            }
            maxDrawIndex = points.Length > 0 ? points.Length - 1 : 0;
        }

        public Vector3[] points3
        {
            get { return points; }
        }

        // Times Draw3D has been called.
        public int DrawCount
        {
            get { return drawCount; }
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
            drawCount++;
        }

        public static void Destroy(ref VectorLine line)
        {
            line = null;
        }

        // Destroys the line and the given GameObject.
        public static void Destroy(ref VectorLine line, GameObject go)
        {
            line = null;
            if (go != null)
            {
                Object.Destroy(go);
            }
        }
    }
}
