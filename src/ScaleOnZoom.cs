/*
 * Grows a set of items after the camera zooms and shrinks them back afterwards. Two flags, zoomed
 * and scaleBack, share one frame-count timer. Each phase waits timerAmount frames. The grow phase
 * then lerps x and y toward newScale, with z fixed at 1, or hands over to shrinking. The shrink
 * phase lerps back toward each item's original scale while the camera moves.
 */
using UnityEngine;



public class ScaleOnZoom : MonoBehaviour
{

    //--------------- scale values -----------------
    public float newScale = 1.2f;

    //---------------- set items to scale --------
    public Transform[] itemToScale;

    //similar to vector3.lerp(src, dest, smooth)
    public float smooth = 2f;


    //states to control zoom and smoothing
    public CameraZoom cameraZoom;
    public BackButton backButton;
    public CameraController camController;

    

    //original scale
    private Vector3[] originalScale;

    //--------------- set scale
    private bool zoomed;

    //------\ scale back
    private bool scaleBack;

    //------------- external timer to set scale tween for the zoom camera------ 
    private float timer;
    public float timerAmount = 20f;

    private bool resetTimer;

    // Use this for initialization
    void Start()
    {



        originalScale = new Vector3[itemToScale.Length];

        
        timer = 0;
        resetTimer = true;

        for (int i = 0; i < originalScale.Length; i++)
        {
            originalScale[i] = itemToScale[i].localScale;
        }

        zoomed = false;
    }

    // Update is called once per frame
    void  Update()
    {
        

        //-------------------- zoom in animation------------
        if (cameraZoom.isZoomed())
        {

            // While isZoomed holds, the timer is set to 0 and then to 1 each frame, so with the
            // default of 20 the wait completes about 20 frames after zooming ends.
            zoomed = true;
            scaleBack = false;

            //reset all the timers
            resetTimer = true;
            timer = 0;
        }

        if (zoomed)
        {
            if (resetTimer)
            {
                // Counted in frames, not seconds, so the delay depends on frame rate.
                timer += 1f;

            }

            if (timer >= timerAmount)
            {
                resetTimer = false;

                //-------------- stop all operations 
                if (camController.isCameraMoving == false || backButton.GetZoomState())
                {
                    scaleBack = true;
                    zoomed = false;

                    resetTimer = true;
                    timer = 0;

                }
                else
                {
                    //only run after timer 
                    for (int i = 0; i < itemToScale.Length; i++)
                    {

                        // With smooth at 2 and 60 fps, each frame closes about 3.3% of the
                        // remaining gap, so the items approach newScale gradually.
                        itemToScale[i].localScale = new Vector3(Mathf.Lerp(itemToScale[i].localScale.x, newScale, Time.deltaTime * smooth),
                            Mathf.Lerp(itemToScale[i].localScale.y, newScale, Time.deltaTime * smooth), 1);
                    }
                }
            }

        }

        //------------------scale back animation -----------------
        if (scaleBack)
        {

            if (resetTimer)
            {
                timer += 1f;

            }

            if (timer >= timerAmount)
            {
                resetTimer = false;

                // Shrinking only advances while the camera is moving.
                if (camController.isCameraMoving)
                {


                    bool reached = true;
                    for (int i = 0; i < itemToScale.Length; i++)
                    {
                        itemToScale[i].localScale = new Vector3(Mathf.Lerp(itemToScale[i].localScale.x, originalScale[i].x, Time.deltaTime * smooth),
                            Mathf.Lerp(itemToScale[i].localScale.y, originalScale[i].y, Time.deltaTime * smooth), 1);
                        // Vector3 inequality in Unity is approximate, so scaleBack ends once every
                        // item is within a tiny distance of its original x and y with z at 1.
                        if (itemToScale[i].localScale != new Vector3(originalScale[i].x, originalScale[i].y, 1))
                        {
                            reached = false;
                        }
                    }


                    if (reached)
                    {
                        scaleBack = false;
                    }
                }
            }
        }

        


    }
}
