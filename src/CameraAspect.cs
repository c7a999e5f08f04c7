/*
 * Widens the perspective cameras' field of view and the orthographic camera's size on screens
 * narrower than a 1.65 width-to-height ratio, in Awake, so that the CameraController's Start
 * records the widened field of view as index 0.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour
{
    public Camera mainCamera;
    public Camera[] cameras;
    public Camera orthoCam;
    public CameraController camControl;
    float windowAspect;
    bool changeAspect = true;

    void Awake()
    {
        //set the main Camera's field of view to it's original
        windowAspect = (float)Screen.width / (float)Screen.height;
        float screenspaceWidth = 1.65f;
        float scaleHeight = windowAspect / screenspaceWidth;
        if(changeAspect)
        {
            if (scaleHeight > 1.0f)
            {
                foreach (Camera cam in cameras)
                {
                    cam.fieldOfView = cam.fieldOfView;
                }
                mainCamera.fieldOfView = mainCamera.fieldOfView;
            }
            else
            {
                // scaleWidth is 1.65 divided by the aspect ratio. For example, a 4:3 screen
                // (1.333) gives about 1.24, so a 60 degree field of view becomes about 74.
                float scaleWidth = 1.0f / scaleHeight;
                foreach (Camera cam in cameras)
                {
                    cam.fieldOfView = cam.fieldOfView * scaleWidth;
                }
                mainCamera.fieldOfView = mainCamera.fieldOfView * scaleWidth;
                orthoCam.orthographicSize = orthoCam.orthographicSize * scaleWidth;

            }

            changeAspect = !changeAspect;
        }
    }
}
