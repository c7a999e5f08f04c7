/*
 * Destroys its own object at Start when the rigidbody above it already holds more than one trail,
 * and lets the trail autodestruct except while its object is on the Dragging layer.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class MovementTrail : MonoBehaviour 
{
    public void Start()
    {
		Rigidbody2D rigidbody = GetComponentInParent<Rigidbody2D>();
		if(rigidbody.GetComponentsInChildren<MovementTrail>().Length > 1)
		{
            Destroy(gameObject);
        }
    }

    public void FixedUpdate()
	{
		if(gameObject.layer != LayerMask.NameToLayer("Dragging")) 
        {
			GetComponent<TrailRenderer>().autodestruct = true;
        }
		else
		{
			GetComponent<TrailRenderer>().autodestruct = false;
		}
    }
}
