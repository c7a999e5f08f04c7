/*
 * Lets the player pump the well by dragging the lever. While panning, the lever's z rotation
 * follows the pan's vertical local delta. When the pan ends, the lever snaps back to its starting
 * rotation and fires the well Animator's FillPump trigger. Awake caches the gesture before
 * OnEnable subscribes to it.
 */
using UnityEngine;

public class GerWellLever : MonoBehaviour {

    public GameObject well;

    public float speedOfMovement;

    private string stateTrigger;

    private Quaternion origRotation;

    private float maxZRotation;

    private TouchScript.Gestures.Simple.SimplePanGesture panGesture;

	// Use this for initialization
	void Awake ()
    {

        stateTrigger = "FillPump";
		
		//up and down rotation
		maxZRotation = -6.5f;

        panGesture = GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>();
    }

    void Start()
    {
        origRotation = transform.localRotation;

        speedOfMovement = 0.001f;
    }

    // Update is called once per frame
    void Update ()
    {

    }

    //--------------------------------------return back
    private void OnEnable()
    {

        if (panGesture != null)
        {
            panGesture.PanCompleted += HandlePanCompleted;
            panGesture.Panned += HandlePanned;
        }
    }
    
    private void HandlePanned(object sender, System.EventArgs e)
    {
        //----- calculate rotation 

        float deltaPos = panGesture.LocalDeltaPosition.y;


        // The delta is scaled by 0.001 (set in Start) and clamped between -6.5 and the z component
        // of the stored quaternion. For an unrotated lever the upper bound is 0, so a delta of
        // -3000 gives -3 degrees and -8000 is clamped to -6.5.
        float totalAmountToMove = Mathf.Clamp(deltaPos * speedOfMovement, maxZRotation, origRotation.z);

        transform.localRotation = Quaternion.Euler(origRotation.eulerAngles.x, origRotation.eulerAngles.y, totalAmountToMove);


    }

    private void HandlePanCompleted(object sender, System.EventArgs e)
    {

        transform.localRotation = origRotation;

        Animator anim = well.GetComponent<Animator>();

        if (anim)
        {
            anim.SetTrigger(stateTrigger);
        }
        
    }

    private void OnDisable()
    {

        if (panGesture != null)
        {
            panGesture.PanCompleted -= HandlePanCompleted;
            panGesture.Panned -= HandlePanned;
        }
    }
}
