/*
 * Keeps a physics object inside a screen region and switches its collision layers as it falls.
 * Awake reads an optional iPad flag, and Start finds the region, floor triggers and upper bound by
 * name and caches their components. FixedUpdate then runs each physics step: fast vertical motion
 * arms the floor triggers and moves the object onto the throw layer, and its position is clamped
 * between the upper bound, the region's bottom and the region's horizontal extent. Start stops
 * early when a lookup comes back empty, and the guard at the top of FixedUpdate then skips all
 * work.
 */
using UnityEngine;



public class FallingHandler : MonoBehaviour
{
    public GameObject colliders;
    public GameObject screenBoundObject;
    public GameObject upperBoundObject;
    public string throwLayer = "Throw";
    public string bottomBound = "Floor 0";
    public bool IPAD;

    private Rigidbody rigid;
    private BoxCollider[] colliderChildren;
    private Transform screenBound;
    private Transform objectTransform;
    private BoxCollider box;
    private BoxCollider boxSize;
    private Transform upperBound;
    private GameObject ipadConfig;

    protected void Awake()
    {
        // Only a scene object with this exact name is consulted; without it the inspector value of
        // IPAD stands.
        ipadConfig = GameObject.Find("IpadConfig");
        if (ipadConfig)
        {
            IPAD = ipadConfig.GetComponent<UseIpadColliders>().useIpadRegions;
        }
    }

    // Use this for initialization
    protected virtual void Start()
    {
        if (IPAD)
        {
            if (!screenBoundObject)
            {
                screenBoundObject = GameObject.Find("Region 0_IPAD");
            }
            else
            {
                // Swaps an assigned region for its same-named iPad variant; if no such object
                // exists, screenBoundObject becomes null.
                screenBoundObject = GameObject.Find(screenBoundObject.name + "_IPAD");
            }
        }
        else if (!screenBoundObject)
        {
            screenBoundObject = GameObject.Find("Region 0");
        }

        if (!colliders)
        {
            colliders = GameObject.Find("FloorTriggers");
        }

        if (!upperBoundObject)
        {
            upperBoundObject = GameObject.Find("UpperBound");
        }


        rigid = GetComponent <Rigidbody>();
        
        if (!rigid)
            return;

        colliderChildren = colliders.GetComponentsInChildren<BoxCollider>();
        
        if (colliderChildren == null)
            return;

        screenBound = screenBoundObject.GetComponent<BoxCollider>().transform;
        
        if(!screenBound)
            return;

        boxSize = screenBoundObject.GetComponent<BoxCollider>();
        
        if (!boxSize)
            return;

        objectTransform = this.transform;
        box = GetComponent<BoxCollider>();
        
        if (!box)
            return;

        // The rotation and z constraints are set only when every earlier lookup succeeded.
        upperBound = upperBoundObject.GetComponent<BoxCollider>().transform;
        
        if (!upperBound)
            return;

        //remove bugs where z moves or the object rotates
        rigid.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
    }

    protected virtual void FixedUpdate()
    {
        if (!rigid || colliderChildren == null || !screenBound || !boxSize || !box || !upperBound)
            return;

            //if object is moving fast vertically
            if (Mathf.Abs(rigid.velocity.y) > 10)
            {
                // A vertical speed above 10 in either direction counts as a fall, and every floor
                // collider is re-enabled as a trigger.
                foreach (BoxCollider  collides in colliderChildren)
                {
                    collides.enabled = true;
                    collides.isTrigger = true;
                }

                //change layer if we actually fell
                objectTransform.parent.gameObject.layer = LayerMask.NameToLayer(throwLayer);
                // The object, its parent and its direct children move to throwLayer, while deeper
                // descendants keep their layer; the object must have a parent.
                gameObject.layer = LayerMask.NameToLayer(throwLayer);
                foreach (Transform tsObject in objectTransform)
                {
                    tsObject.gameObject.layer = LayerMask.NameToLayer(throwLayer);
                }
            }

            //keep between the upper bound and the screen bound
            if (objectTransform.position.y >= upperBound.position.y)
            {
                // Clamps from above: at or past the upper bound, y is set to it exactly.
                objectTransform.position = new Vector3(objectTransform.position.x, upperBound.position.y, objectTransform.position.z);
            }
            if (objectTransform.position.y < screenBound.position.y)
            {
                
                // Colliders 3 or more tall snap their pivot to the bound, and shorter ones are
                // raised by half their height, so size.y 2 gives bound + 1.
                if (box.size.y >= 3)
                {
                    objectTransform.position = new Vector3(objectTransform.position.x, screenBound.position.y, objectTransform.position.z);
                } else {
                    objectTransform.position = new Vector3(objectTransform.position.x, screenBound.position.y + box.size.y/2, objectTransform.position.z);
                }
            
            // This layer change runs only on a step when the object was below the bound, and is
            // skipped while the object is already on layer 16.
            if (objectTransform.gameObject.layer != 16)
            {
                objectTransform.parent.gameObject.layer = LayerMask.NameToLayer(bottomBound);
                gameObject.layer = LayerMask.NameToLayer(bottomBound);
                //error on this grab componments message when cards move to the collider
                //we don't know exactly why yet but this work arounds it
                foreach (Transform tsObject in GetComponentsInChildren<Transform>())
                {
                    // Unlike the throw-layer change, this reaches every descendant, including this
                    // object itself.
                    tsObject.gameObject.layer = LayerMask.NameToLayer(bottomBound);
                }
            }
        }





        //keeping X in a place
        //clamp the x
        if (objectTransform.position.x < boxSize.bounds.min.x)
        {
            // X is clamped to the region collider's world-space bounds on every step, independent
            // of the y handling.
            objectTransform.position = new Vector3(boxSize.bounds.min.x, objectTransform.position.y, objectTransform.position.z);
        } else if (objectTransform.position.x > boxSize.bounds.max.x)
        {
            objectTransform.position = new Vector3(boxSize.bounds.max.x, objectTransform.position.y, objectTransform.position.z);
        }

    }//end FixedUpdate
}
