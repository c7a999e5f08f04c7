// Stand-in for Unity's renderers, MeshFilter, Light and CanvasRenderer: plain state (sprites, colours, materials, sorting), nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] materialsValue;
        // The renderer whose own copies materialsValue holds; not copied by Instantiate, so a copy makes its own.
        [System.NonSerialized]
        private Renderer materialsOwner;
        private string sortingLayerNameValue = "Default";
        private int sortingLayerIdValue;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;

        // The name is kept as set (an unknown name has the Default layer's id, 0).
        public string sortingLayerName
        {
            get { return sortingLayerNameValue; }
            set
            {
                sortingLayerNameValue = value;
                sortingLayerIdValue = SortingLayer.NameToID(value);
            }
        }

        public int sortingLayerID
        {
            get { return sortingLayerIdValue; }
            set
            {
                sortingLayerIdValue = value;
                sortingLayerNameValue = SortingLayer.IDToName(value) ?? string.Empty;
            }
        }

        // World bounds: a unit box at the object's position unless the renderer knows its shape.
        public Bounds bounds
        {
            get { return WorldBounds(); }
        }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.one);
        }

        // The world box around a local box, through the object's transform.
        internal Bounds ToWorld(Bounds local)
        {
            Vector3 min = local.min;
            Vector3 max = local.max;
            Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
                world.Encapsulate(transform.TransformPoint(corner));
            }
            return world;
        }

        private Material[] SharedArray()
        {
            if (materialsValue == null)
            {
                materialsValue = new Material[] { new Material() };
                materialsOwner = this;
            }
            return materialsValue;
        }

        // The first use of material(s) gives this renderer its own copies, as the engine does.
        private Material[] OwnArray()
        {
            Material[] shared = SharedArray();
            if (materialsOwner != this)
            {
                Material[] own = new Material[shared.Length];
                for (int i = 0; i < shared.Length; i++)
                {
                    // The copy keeps the source material's name unchanged, unlike Unity, whose
                    // instanced material is named with an " (Instance)" suffix.
                    own[i] = shared[i] == null ? null : new Material(shared[i]);
                }
                materialsValue = own;
                materialsOwner = this;
            }
            return materialsValue;
        }

        public Material sharedMaterial
        {
            get
            {
                Material[] shared = SharedArray();
                return shared.Length > 0 ? shared[0] : null;
            }
            set
            {
                materialsValue = new Material[] { value };
                materialsOwner = null;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])SharedArray().Clone(); }
            set
            {
                materialsValue = value == null ? new Material[0] : (Material[])value.Clone();
                materialsOwner = null;
            }
        }

        public Material material
        {
            get
            {
                Material[] own = OwnArray();
                return own.Length > 0 ? own[0] : null;
            }
            set
            {
                materialsValue = new Material[] { value };
                materialsOwner = this;
            }
        }

        public Material[] materials
        {
            get { return (Material[])OwnArray().Clone(); }
            set
            {
                materialsValue = value == null ? new Material[0] : (Material[])value.Clone();
                materialsOwner = this;
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        // The sprite's bounds through the transform; an empty box at the position when there is no sprite.
        internal override Bounds WorldBounds()
        {
            if (sprite == null)
            {
                return new Bounds(transform.position, Vector3.zero);
            }
            return ToWorld(sprite.bounds);
        }
    }

    public sealed class MeshRenderer : Renderer
    {
        // The MeshFilter's mesh bounds through the transform, when there is one.
        internal override Bounds WorldBounds()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter != null && filter.sharedMesh != null)
            {
                return ToWorld(filter.sharedMesh.bounds);
            }
            return base.WorldBounds();
        }
    }

    // Added with each ParticleSystem, so that GetComponent<Renderer>() finds the particles' renderer.
    internal sealed class ParticleSystemRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        private Mesh meshValue;
        // The filter whose own copy meshValue is (see Renderer.materialsOwner).
        [System.NonSerialized]
        private MeshFilter meshOwner;

        public Mesh sharedMesh
        {
            get { return meshValue; }
            set
            {
                meshValue = value;
                meshOwner = null;
            }
        }

        // The first use gives this filter its own copy of the shared mesh (a new mesh when there is none).
        public Mesh mesh
        {
            get
            {
                if (meshOwner != this || meshValue == null)
                {
                    meshValue = meshValue == null ? new Mesh() : new Mesh(meshValue);
                    meshOwner = this;
                }
                return meshValue;
            }
            set
            {
                meshValue = value;
                meshOwner = this;
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];
        internal float startWidth = 1f;
        internal float endWidth = 1f;

        public void SetVertexCount(int count)
        {
            Vector3[] resized = new Vector3[count < 0 ? 0 : count];
            System.Array.Copy(positions, resized, System.Math.Min(positions.Length, resized.Length));
            positions = resized;
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        /// <summary>
        /// Only stored here: this stub never destroys the object, unlike Unity, which destroys the
        /// GameObject of an autodestruct trail once it has stood still and its trail is gone.
        /// </summary>
        public bool autodestruct { get; set; }
    }

    public enum LightType
    {
        Spot = 0,
        Point = 2
    }

    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
    }

    public sealed class CanvasRenderer : Component
    {
        private Material[] materialsValue = new Material[0];
        internal Mesh meshValue;

        public int materialCount
        {
            get { return materialsValue.Length; }
            set
            {
                Material[] resized = new Material[value < 0 ? 0 : value];
                System.Array.Copy(materialsValue, resized, System.Math.Min(materialsValue.Length, resized.Length));
                materialsValue = resized;
            }
        }

        public void SetMaterial(Material material, int index)
        {
            materialsValue[index] = material;
        }

        public void SetMesh(Mesh mesh)
        {
            meshValue = mesh;
        }

        public void Clear()
        {
            meshValue = null;
            materialsValue = new Material[0];
        }
    }
}
