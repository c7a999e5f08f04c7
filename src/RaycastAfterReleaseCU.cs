/*
 * Extends the release-raycast behaviour so a dragged item returns to its start unless it ends up
 * over the sandbox. Awake records the world positions of this object and each child. On release,
 * or whenever the rigidbody falls at 1 unit per second or faster, the sandBox and cuItem bounds
 * are compared; if they do not overlap, every position and layer is restored. The sandbox collider
 * is enabled only while pressed and during these checks.
 */
using UnityEngine;

public class RaycastAfterReleaseCU : RaycastAfterRelease {

    public Collider sandBox;
    
    public BoxCollider cuItem;

    private Vector3 originalParentPosition;

    private Vector3[] originalPosition;

    private Rigidbody rigid;
    
    private int index;
    private int originalLayer;

    public bool scaleSwitch = true; 
    

	// Use this for initialization
	void Awake () {
        index = 0;

        originalLayer = this.transform.gameObject.layer;
        originalParentPosition = transform.position;
        // GetComponentsInChildren includes this transform, so slot 0 holds the parent's position;
        // ReturnToHome walks the same order.
        originalPosition = new Vector3[GetComponentsInChildren<Transform>().Length];

        rigid = GetComponentInChildren<Rigidbody>();

        scaleOnPress = scaleSwitch;

        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
          originalPosition[index++] = child.position;
        }


    }


    protected override void handlerPressed(object sender, System.EventArgs e)
    {
        base.handlerPressed(sender, e);
        
        sandBox.enabled = true;
    }

    protected override void handlerReleased(object sender, System.EventArgs e)
    {

        bool isIntersected = false;
        // Measured before the base release handler runs, so any move that handler makes is not
        // counted.
        isIntersected = sandBox.bounds.Intersects(cuItem.bounds);
        Debug.Log(isIntersected);

        base.handlerReleased(sender, e);

        if (!isIntersected)
        {
            ReturnToHome();

        }

        sandBox.enabled = false;
    }

    void Update(){

        if(rigid.velocity.y <= -1)
        {
            sandBox.enabled = true;
            
            bool isIntersected = false;
             isIntersected = sandBox.bounds.Intersects(cuItem.bounds);
            Debug.Log(isIntersected);

            if (!isIntersected)
            {
                ReturnToHome();
                
            }

            sandBox.enabled = false;
        }
        

    }



    private void ReturnToHome()
    {
        int childIndex = 0;
        transform.position = originalParentPosition;
            this.transform.gameObject.layer = originalLayer;
        foreach (Transform child in GetComponentsInChildren<Transform>())
        { 
            child.position = originalPosition[childIndex++];
            child.transform.gameObject.layer = originalLayer;
        }
    }
        
    

}
