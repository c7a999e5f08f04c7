/*
 * Fits every SpringJoint2D on this object to the current pose: a joint with a connected body gets
 * its distance set to the present separation, and a joint without one has its connectedAnchor,
 * which is then a world point, pinned at this body's current position.
 */
using UnityEngine;

public class BlanketControllerPoint : MonoBehaviour
{
    public void Initialize()
    {
        SpringJoint2D[] s = GetComponents<SpringJoint2D>();
        foreach (SpringJoint2D joint in s)
        {
            if (joint.connectedBody != null)
            {
                joint.distance = (joint.connectedBody.position - GetComponent<Rigidbody2D>().position).magnitude;
            }
            else
            {
                joint.connectedAnchor = GetComponent<Rigidbody2D>().position;
            }
        }
    }
}
