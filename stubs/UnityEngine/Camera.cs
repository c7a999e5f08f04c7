// Stand-in for Unity's Camera: view state and screen/viewport/world conversions (orthographic and perspective); renders nothing.
namespace UnityEngine
{
    /// <summary>
    /// Keeps a camera's view settings and converts points between screen pixels, the viewport and
    /// the world from its transform, size or field of view and the screen-derived aspect, with
    /// screen and viewport passing through the world as the middle step. A projection matrix set by
    /// hand is only stored and returned, whereas Unity's conversions follow that matrix. The clip
    /// planes are fixed at their default values here, while Unity lets them be set.
    /// </summary>
    public class Camera : Behaviour
    {
        // Unity's clip planes for a new camera; the ray from a screen point starts on the near one.
        private const float NearClipPlane = 0.3f;
        private const float FarClipPlane = 1000f;

        private bool isOrthographic;
        private float size = 5f;
        private float fov = 60f;
        private float cameraDepth;
        private int mask = -1;
        private Color background = new Color(49f / 255f, 77f / 255f, 121f / 255f, 5f / 255f);
        private Rect viewport = new Rect(0f, 0f, 1f, 1f);
        private bool customProjection;
        private Matrix4x4 projection;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera != null && camera.enabled && camera.gameObject.activeInHierarchy && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public bool orthographic
        {
            get { return isOrthographic; }
            set { isOrthographic = value; }
        }

        // Half the view's height in world units.
        public float orthographicSize
        {
            get { return size; }
            set { size = value; }
        }

        // Vertical, in degrees.
        public float fieldOfView
        {
            get { return fov; }
            set { fov = Mathf.Clamp(value, 0.00001f, 179f); }
        }

        public float depth
        {
            get { return cameraDepth; }
            set { cameraDepth = value; }
        }

        public int cullingMask
        {
            get { return mask; }
            set { mask = value; }
        }

        public Color backgroundColor
        {
            get { return background; }
            set { background = value; }
        }

        // The normalized viewport rectangle on the screen, kept within 0..1.
        public Rect rect
        {
            get { return viewport; }
            set
            {
                float xMin = Mathf.Clamp01(value.x);
                float yMin = Mathf.Clamp01(value.y);
                float xMax = Mathf.Clamp01(value.x + value.width);
                float yMax = Mathf.Clamp01(value.y + value.height);
                viewport = new Rect(xMin, yMin, Mathf.Max(0f, xMax - xMin), Mathf.Max(0f, yMax - yMin));
            }
        }

        // Width over height of the camera's part of the screen.
        public float aspect
        {
            get
            {
                float height = Screen.height * viewport.height;
                if (height <= 0f)
                {
                    return 1f;
                }
                return Screen.width * viewport.width / height;
            }
        }

        // Kept as set; the conversions below use the camera's own size or field of view.
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (customProjection)
                {
                    return projection;
                }
                if (isOrthographic)
                {
                    float halfWidth = size * aspect;
                    return Matrix4x4.Ortho(-halfWidth, halfWidth, -size, size, NearClipPlane, FarClipPlane);
                }
                return Matrix4x4.Perspective(fov, aspect, NearClipPlane, FarClipPlane);
            }
            set
            {
                projection = value;
                customProjection = true;
            }
        }

        public void ResetProjectionMatrix()
        {
            customProjection = false;
        }

        // --- Conversions. Screen points are in pixels; z is the distance in front of the camera in world units. ---

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewport(position));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreen(WorldToViewportPoint(position));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float ndcX = position.x * 2f - 1f;
            float ndcY = position.y * 2f - 1f;
            float halfHeight = HalfHeightAt(position.z);
            Vector3 local = new Vector3(ndcX * halfHeight * aspect, ndcY * halfHeight, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight = HalfHeightAt(local.z);
            float halfWidth = halfHeight * aspect;
            float x = halfWidth != 0f ? local.x / halfWidth : 0f;
            float y = halfHeight != 0f ? local.y / halfHeight : 0f;
            return new Vector3((x + 1f) * 0.5f, (y + 1f) * 0.5f, local.z);
        }

        // A ray from the near plane through the screen point, its direction of length 1.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 viewportPoint = ScreenToViewport(position);
            Vector3 origin = ViewportToWorldPoint(new Vector3(viewportPoint.x, viewportPoint.y, NearClipPlane));
            Vector3 direction;
            if (isOrthographic)
            {
                direction = transform.rotation * Vector3.forward;
            }
            else
            {
                direction = origin - transform.position;
            }
            return new Ray(origin, direction);
        }

        // Half the view's height at a distance in front of the camera.
        private float HalfHeightAt(float distance)
        {
            if (isOrthographic)
            {
                return size;
            }
            return distance * (float)System.Math.Tan(fov * 0.5f * Mathf.Deg2Rad);
        }

        private Vector3 ScreenToViewport(Vector3 position)
        {
            float left = viewport.x * Screen.width;
            float bottom = viewport.y * Screen.height;
            float width = viewport.width * Screen.width;
            float height = viewport.height * Screen.height;
            float x = width != 0f ? (position.x - left) / width : 0f;
            float y = height != 0f ? (position.y - bottom) / height : 0f;
            return new Vector3(x, y, position.z);
        }

        private Vector3 ViewportToScreen(Vector3 position)
        {
            float left = viewport.x * Screen.width;
            float bottom = viewport.y * Screen.height;
            float width = viewport.width * Screen.width;
            float height = viewport.height * Screen.height;
            return new Vector3(left + position.x * width, bottom + position.y * height, position.z);
        }
    }
}
