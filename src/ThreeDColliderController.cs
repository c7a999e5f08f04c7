using UnityEngine;

//this is the script that does collisions
//will either turn on the top of the three layers we have
//or all 3

public class ThreeDColliderController : MonoBehaviour {

    //which layer we are turning on
    public int newCollisionLayer;

    //start up our collider
    protected void Start()
    {
        GetComponent<Collider>().enabled = true;
        GetComponent<Collider>().isTrigger = true;
    }


    //when something enters us
    protected virtual void OnTriggerEnter(Collider other)
    {

        //if only has 2d
        if (!other.GetComponent<BoxCollider>())
        {
            return;
        }


        //if this is falling from above us
        if (other.GetComponent<BoxCollider>().size.y >= 3)
        {

            //assuming is fall from it's top falling onto us
            if (other.transform.position.y > transform.position.y)
            {
                //change layer to the collision layer so it no longer collides with this
                other.transform.parent.gameObject.layer = newCollisionLayer;
                other.gameObject.layer = newCollisionLayer;
                foreach (Transform tsObject in other.transform)
                {
                    tsObject.gameObject.layer = newCollisionLayer;
                }


                //check for velocity (if falling from high up)
                if (other.GetComponent<Rigidbody>() != null)
                {
                    if (Mathf.Abs(other.GetComponent<Rigidbody>().velocity.y) > 10)
                    {
                        other.GetComponent<Rigidbody>().velocity = new Vector3(other.GetComponent<Rigidbody>().velocity.x, -8, other.GetComponent<Rigidbody>().velocity.z);
                    }
                }
            }
            //if neither above us then we are stopped with our depth moving on top of a bg so no need for change of collision
        }
        else //if only the size of our collider we just change onto the new collision layer
        {
            //change layer to collision layer
            other.transform.parent.gameObject.layer = newCollisionLayer;
            other.gameObject.layer = newCollisionLayer;
            foreach (Transform tsObject in other.transform)
            {
                tsObject.gameObject.layer = newCollisionLayer;
            }

            //check for velocity (if falling from high up)
            if (other.GetComponent<Rigidbody>() != null)
            {
                if (Mathf.Abs(other.GetComponent<Rigidbody>().velocity.y) > 10)
                {
                    other.GetComponent<Rigidbody>().velocity = new Vector3(other.GetComponent<Rigidbody>().velocity.x, -8, other.GetComponent<Rigidbody>().velocity.z);
                }
            }
        }
    }//end OnTriggerEnter



    //when we have left another collider
    //back to regular 3D bounds collider
    protected void OnTriggerExit(Collider other)
    {
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<BoxCollider>().isTrigger = false;
    }//end OnTriggerExit


    //For tile colliders when played after something leaves
    void OnTriggerStay(Collider other)
    {
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<BoxCollider>().isTrigger = false;
    }
}
