/*
 * Renders a magnified view of whatever lies under this object's circle collider, as the source
 * camera sees it. Each LateUpdate shrinks this camera's orthographic size and the Graphic's scale
 * by 1 / MagnifyAmount. It then maps the collider's world bounds to a normalized viewport rect on
 * the source camera. When that rect crosses the screen edge, it skews the projection so the
 * magnified content stays lined up, and it turns the camera off once the rect is wholly off
 * screen. Awake zeroes a static counter, so if every instance wakes before any Start, the Starts
 * number the instances 0, 1, 2 in turn.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(CircleCollider2D))]
public class MagnifyGraphic : MonoBehaviour
{
    public Camera SourceCamera;

    [Range (1, 3)]
    public float MagnifyAmount = 1.1f;

    public Transform Graphic;

    private static int globalIndex;

    public void Awake()
    {
        globalIndex = 0;
    }

    public void Start()
    {
        if (SourceCamera == null)
        {
            SourceCamera = FindObjectOfType<CameraManager>().OverlayCamera;
        }

        // Each instance sits 5 units further back than the one before it: index 0 at source z − 5,
        // index 1 at source z − 10.
        transform.SetPositionZ(SourceCamera.transform.GetPositionZ() - 5 - globalIndex * 5);

        // Depth falls by one per instance (50, 49, …), so the first instance renders last and is
        // drawn on top.
        GetComponent<Camera>().depth = 50 - globalIndex;

        globalIndex++;
    }

    public void LateUpdate ()
    {
        // For example, MagnifyAmount 2 gives scale 0.5, which halves the visible area and doubles
        // apparent size.
        float scale = 1 / MagnifyAmount;

        GetComponent<Camera>().orthographicSize = transform.localScale.y * scale;

        Graphic.localScale = new Vector3(scale, scale, 1);

        Vector3 screenMin = SourceCamera.WorldToScreenPoint(new Vector2(this.GetComponent<Collider2D>().bounds.min.x, this.GetComponent<Collider2D>().bounds.min.y));
        Vector3 screenMax = SourceCamera.WorldToScreenPoint(new Vector2(this.GetComponent<Collider2D>().bounds.max.x, this.GetComponent<Collider2D>().bounds.max.y));

        var sizeRectReal = new Rect(screenMin.x / Screen.width, screenMin.y / Screen.height, (screenMax.x - screenMin.x) / Screen.width, (screenMax.y - screenMin.y) / Screen.height);

        // Holds the pixels hanging past each screen edge: negative past left or bottom, positive
        // past right or top, zero when inside.
        var offscreen = new Vector2(Mathf.Min(0, screenMin.x) + Mathf.Max(0, screenMax.x - Screen.width), Mathf.Min(0, screenMin.y) + Mathf.Max(0, screenMax.y - Screen.height));
        // Turns pixels into a fraction of the rect's size. A rect spanning −50 to 150 px gives −50
        // / 200 = −0.25.
        offscreen = new Vector2(offscreen.x / (screenMax.x - screenMin.x), offscreen.y / (screenMax.y - screenMin.y));

        GetComponent<Camera>().rect = sizeRectReal;

        // For example, offscreen.y 0.25 gives a factor of 1 / 0.75 ≈ 1.33.
        float offsetYScale = 1 / (1 - Mathf.Abs(offscreen.y));
        
        // A fraction of 1 or more means the rect lies entirely off screen on that axis.
        if (Mathf.Abs (offscreen.x) >= 1f || Mathf.Abs (offscreen.y) >= 1f)
        {
            GetComponent<Camera>().enabled = false;
        }
        else
        {
            GetComponent<Camera>().enabled = true;

            // Resetting first is required, because the multiplications below would otherwise
            // compound every frame.
            GetComponent<Camera>().ResetProjectionMatrix();
            GetComponent<Camera>().projectionMatrix *= Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(offsetYScale, offsetYScale, 1));
            GetComponent<Camera>().projectionMatrix *= Matrix4x4.TRS(new Vector3(offscreen.x * GetComponent<Camera>().orthographicSize, offscreen.y * GetComponent<Camera>().orthographicSize, 0), Quaternion.identity, Vector3.one);
        }
    }
}
