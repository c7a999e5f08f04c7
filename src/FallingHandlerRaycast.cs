using UnityEngine;


//Extending falling handler because it does what it's parent does just with a raycast
public class FallingHandlerRaycast : FallingHandler
{
    //raycast vars
    RaycastHit hit;
    Vector3 dwn;

    //what we are raycasting
    public string raycastItem;//prefab name of item we want to hit


    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        dwn = transform.TransformDirection(Vector3.down);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();


        //currently raycast down

        if (Physics.Raycast(transform.position, dwn, out hit))
        {
            Debug.DrawRay(transform.position, dwn, Color.green);
            if (hit.collider.CompareTag(raycastItem))
            {
                if(Mathf.Abs(transform.position.y - hit.transform.position.y) <= 1)
                {
                    //find layer assigned to hit
                    
                    int newLayer;
                    //change layer
                    newLayer = hit.collider.gameObject.layer;
                    //used to get parent item
                    transform.parent.gameObject.layer = newLayer;

                    //if we need to collide with it then we do
                    gameObject.layer = newLayer;
                    foreach (Transform tsObject in transform)
                    {
                        tsObject.gameObject.layer = newLayer;

                    }

                }
            }
        }
    }
}
