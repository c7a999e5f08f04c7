/*
 * Fits an orthographic camera to the screen in Awake. It computes the window aspect ratio and the
 * target aspect ratio (targetWidth:targetHeight, 4:3 by default), and captures the camera's
 * position and size. These go with camAlign to CalculateNewCamPosition, which returns the new
 * orthographic size and can update the position through its ref argument. Both values are then
 * written back to the camera.
 */
using UnityEngine;

public partial class CameraAspectOrthographic : MonoBehaviour
{
    public int targetWidth = 4;
    public int targetHeight = 3;
    public Camera mainCamera;
    public CameraAlignment camAlign;
    public float resizeIpadOrtho;
    public float resizeIphoneOrtho;
    public float resizeIphone5Ortho;

    private float targetAspect;
    private float windowAspect;
    private Vector3 currentCamPosition;
    private float currentSize;

    public enum CameraAlignment
    {
        Top = 0,
        Bottom = 1,
        None = 2
    }
    // Use this for initialization
    void Awake()
    {
        windowAspect = (float)Screen.width / (float)Screen.height;
        targetAspect = (float)targetWidth / (float)targetHeight;
        currentCamPosition = mainCamera.transform.position;
        currentSize = mainCamera.orthographicSize;

        float orthographicSize = CalculateNewCamPosition(ref currentCamPosition, currentSize, camAlign);

        mainCamera.transform.position = currentCamPosition;
        mainCamera.orthographicSize = orthographicSize;
    }
}
