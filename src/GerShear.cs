/*
 * Shears the sheep when the shear is dragged into it. A pan sets the dragged flag, and a trigger
 * contact with a collider tagged GerSheep while dragged switches to the open sprite and fires the
 * sheep Animator's Shear trigger. Ending the pan clears the flag and shows the closed sprite.
 */
using UnityEngine;

public class GerShear : MonoBehaviour {

    public GameObject sheep;

    public SpriteRenderer sRenderer;

    public Sprite openState;
    public Sprite closeState;

    public float deltaYAfterDrop;

    private bool dragged;

	// Use this for initialization
	void Start ()
    {
        dragged = false;

        deltaYAfterDrop = -2f;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    //-----------------> Listen to Touch Events ------
    private void OnEnable()
    {
        GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().Panned += HandlePanned;
        GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().PanCompleted += HandlePanCompleted;
    }

    private void HandlePanCompleted(object sender, System.EventArgs e)
    {
        dragged = false;
        // This is the only place the closed sprite is set, so the shear stays open after a cut
        // until the pan ends.
        sRenderer.sprite = closeState;
    }

    private void HandlePanned(object sender, System.EventArgs e)
    {
        dragged = true;
    }

    private void OnDisable()
    {
        //unregister for touch event
        GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().Panned -= HandlePanned;
        GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().PanCompleted -= HandlePanCompleted;
    }


    //------------> Listen to Collider Events ---
    private void OnTriggerEnter(Collider other)
    {
        // Touching the sheep when no pan is in progress does nothing.
        if(other.tag.Equals("GerSheep") && dragged)
        {
            sRenderer.sprite = openState;
            Animator anim = sheep.GetComponent<Animator>();
            anim.SetTrigger("Shear");

        }
    }
}
