// Stand-in for Unity's Texture, Texture2D, Sprite, Shader, Material and Mesh: plain data assets, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        // A blank placeholder (Resources.Load of missing art) is 100 pixels square.
        internal int widthValue = 100;
        internal int heightValue = 100;

        internal Texture()
        {
        }

        public int width
        {
            get { return widthValue; }
        }

        public int height
        {
            get { return heightValue; }
        }
    }

    public class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            widthValue = width;
            heightValue = height;
        }

        // The pixels of a blank texture: all clear.
        public Color[] GetPixels()
        {
            // Unity returns the texture's own stored pixels and throws when the texture isn't
            // readable; here every texture gives default colours, a texture made with a width and
            // height included.
            return new Color[widthValue * heightValue];
        }
    }

    public sealed class Sprite : Object
    {
        private Texture2D textureValue;
        private Rect rectValue;
        private Vector2 pivotValue;
        private float pixelsPerUnitValue;

        // A blank placeholder: a 100-pixel square texture at 100 pixels per unit, pivot in the centre (one unit across).
        internal Sprite()
        {
            textureValue = new Texture2D(100, 100);
            rectValue = new Rect(0f, 0f, 100f, 100f);
            pivotValue = new Vector2(0.5f, 0.5f);
            pixelsPerUnitValue = 100f;
        }

        // pivot is relative to the rect: (0.5, 0.5) is its centre.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite sprite = new Sprite();
            sprite.textureValue = texture;
            sprite.rectValue = rect;
            sprite.pivotValue = pivot;
            sprite.pixelsPerUnitValue = pixelsPerUnit;
            return sprite;
        }

        public Texture2D texture
        {
            get { return textureValue; }
        }

        public Rect rect
        {
            get { return rectValue; }
        }

        // Sprites are not packed, so the texture rect is the sprite's rect.
        public Rect textureRect
        {
            get { return rectValue; }
        }

        public float pixelsPerUnit
        {
            get { return pixelsPerUnitValue; }
        }

        // Local bounds in world units, around the pivot.
        public Bounds bounds
        {
            get
            {
                float w = rectValue.width / pixelsPerUnitValue;
                float h = rectValue.height / pixelsPerUnitValue;
                Vector3 center = new Vector3((0.5f - pivotValue.x) * w, (0.5f - pivotValue.y) * h, 0f);
                return new Bounds(center, new Vector3(w, h, 0f));
            }
        }
    }

    public class Shader : Object
    {
        internal Shader()
        {
        }
    }

    public class Material : Object
    {
        private Color colorValue = Color.white;
        private Shader shaderValue;
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            shaderValue = shader;
        }

        internal Material(Material source)
        {
            name = source.name;
            colorValue = source.colorValue;
            shaderValue = source.shaderValue;
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public Color color
        {
            get { return colorValue; }
            set { colorValue = value; }
        }

        public Texture mainTexture
        {
            get
            {
                Texture t;
                return textures.TryGetValue("_MainTex", out t) ? t : null;
            }
            set { textures["_MainTex"] = value; }
        }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public void SetTexture(string propertyName, Texture value)
        {
            textures[propertyName] = value;
        }

        public void SetTextureOffset(string propertyName, Vector2 value)
        {
            offsets[propertyName] = value;
        }

        public void SetTextureScale(string propertyName, Vector2 value)
        {
            scales[propertyName] = value;
        }

        // Nothing is drawn, so there is no pass to activate.
        public bool SetPass(int pass)
        {
            return true;
        }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] verticesValue = new Vector3[0];
        private Vector2[] uvValue = new Vector2[0];
        private Vector3[] normalsValue = new Vector3[0];
        private int[] trianglesValue = new int[0];
        private Bounds boundsValue;

        public Mesh()
        {
        }

        internal Mesh(Mesh source)
        {
            name = source.name;
            verticesValue = source.verticesValue;
            uvValue = source.uvValue;
            normalsValue = source.normalsValue;
            trianglesValue = source.trianglesValue;
            boundsValue = source.boundsValue;
        }

        // The arrays are handed out and taken in as copies, as the engine does.
        public Vector3[] vertices
        {
            get { return (Vector3[])verticesValue.Clone(); }
            set
            {
                verticesValue = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                RecalculateBounds();
            }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])uvValue.Clone(); }
            set { uvValue = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])normalsValue.Clone(); }
            set { normalsValue = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return (int[])trianglesValue.Clone(); }
            // The indices are not checked against the vertex count here, unlike Unity, which logs
            // an error and rejects a triangle array that refers to vertices past the end of the
            // vertex array.
            set { trianglesValue = value == null ? new int[0] : (int[])value.Clone(); }
        }

        public Bounds bounds
        {
            get { return boundsValue; }
            set { boundsValue = value; }
        }

        public void RecalculateBounds()
        {
            if (verticesValue.Length == 0)
            {
                boundsValue = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Bounds b = new Bounds(verticesValue[0], Vector3.zero);
            for (int i = 1; i < verticesValue.Length; i++)
            {
                b.Encapsulate(verticesValue[i]);
            }
            boundsValue = b;
        }

        // Each vertex normal is the normalised sum of the normals of the triangles that use it.
        public void RecalculateNormals()
        {
            Vector3[] sums = new Vector3[verticesValue.Length];
            for (int i = 0; i + 2 < trianglesValue.Length; i += 3)
            {
                int a = trianglesValue[i];
                int b = trianglesValue[i + 1];
                int c = trianglesValue[i + 2];
                if (a >= sums.Length || b >= sums.Length || c >= sums.Length)
                {
                    continue;
                }
                Vector3 face = Vector3.Cross(verticesValue[b] - verticesValue[a], verticesValue[c] - verticesValue[a]);
                sums[a] += face;
                sums[b] += face;
                sums[c] += face;
            }
            for (int i = 0; i < sums.Length; i++)
            {
                sums[i] = sums[i].normalized;
            }
            normalsValue = sums;
        }
    }
}
