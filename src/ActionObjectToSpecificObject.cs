/*
 * An ActionObject that may only be dropped on one of objectsToInteractWith. Their colliders are
 * off after Start, turned on for the drag in BeginMove, and turned off again on release once the
 * overlap test is done. A miss sends the object home. A hit marks it snapped, can pass interaction
 * on to nextActionObject, and can hide this object.
 */
using UnityEngine;

public class ActionObjectToSpecificObject : ActionObject
{
	
	public GameObject[] objectsToInteractWith;
	public bool objectIsSnapped=false;
	public bool shouldHide=false;
	public GameObject nextActionObject;
	
	
	protected override void Start()
	{
		for (int i=0; i<objectsToInteractWith.Length;i++)
		{
			objectsToInteractWith[i].GetComponent<Collider>().enabled=false;
		}
		base.Start();
		
		transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-1.0f);
		objectInActionBar.transform.position = new Vector3(objectInActionBar.transform.position.x,
		                                                   objectInActionBar.transform.position.y,
		                                                   originalPosition.z+1.0f);
	}
	
	public override void BeginMove()
	{
		for (int i=0;i<objectsToInteractWith.Length; i++)
		{
			objectsToInteractWith[i].GetComponent<Collider>().enabled=true;
		}
		GetComponent<Renderer>().enabled=true;
		
		GetComponent<Collider>().enabled=true;
		
		base.BeginMove();
	}
	
	public override void ShowActionObject (bool flag)
	{
		base.ShowActionObject(flag);
		// Whenever this object is shown or hidden in the bar, nextActionObject's collider is
		// turned off.
		if (nextActionObject!=null)
		{
			nextActionObject.GetComponent<Collider>().enabled=false;
		}
	}
	
	
	protected override void releasedHandler(object sender, System.EventArgs e)
	{	
		bool intersects=false;
		// Stops at the first overlapping target; only whether one exists matters.
		for (int i=0;i<objectsToInteractWith.Length && !intersects; i++ )
		{
			
			Bounds boundsGameObject=gameObject.GetComponent<Collider>().bounds;
			Bounds boundsObject=objectsToInteractWith[i].GetComponent<Collider>().bounds;
			intersects=boundsGameObject.Intersects(boundsObject);
		}
		
		// Comes after the test above, since disabled colliders report empty bounds.
		for (int i=0;i<objectsToInteractWith.Length; i++)
		{
			objectsToInteractWith[i].GetComponent<Collider>().enabled=false;
			
		}
		
		// Puts the bar copy's depth back to one unit above the start z, as Start set it.
		objectInActionBar.transform.position = new Vector3(objectInActionBar.transform.position.x,
		                                                   objectInActionBar.transform.position.y,
		                                                   originalPosition.z+1.0f);
		if (!intersects)
		{
			
			this.ReturnToHome();
		}
		else
		{
			this.objectIsSnapped=true;
			
			if(nextActionObject!=null)
			{
				
				nextActionObject.GetComponent<Collider>().enabled=true;
				nextActionObject.GetComponent<Renderer>().enabled=true;
				GetComponent<Collider>().enabled=false;
			}
			
			if (shouldHide)
			{
				if (GetComponent<Renderer>())
					GetComponent<Renderer>().enabled=false;
			}
		}
	}
	
	
}
