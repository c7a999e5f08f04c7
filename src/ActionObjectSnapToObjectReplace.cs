/*
 * An ActionObject that counts as placed when its bounds overlap objectToSnapTo at the moment it is
 * sent home. Start hides parentToEnable, lowers this object's z by 1 and sets the bar copy's z to
 * originalPosition.z + 1. BeginMove enables the target's collider for the drag. ReturnToHome tests
 * the overlap and disables that collider. On a hit it also hides parentsToDisable, shows
 * parentToEnable and hands interaction to nextActionObject, all before the base return runs.
 */
using UnityEngine;

public class ActionObjectSnapToObjectReplace : ActionObject
{
	
	public GameObject objectToSnapTo;
	public GameObject parentToEnable;
	
	public GameObject[] parentsToDisable;

	public bool shouldKeepOnScreen;
	public bool isObjectSnapped=false;
	public GameObject nextActionObject;
	
	
	protected override void Start()
	{
		// Runs before base.Start, so parentToEnable and everything under it start hidden.
		ShowGameObjects(false);
		base.Start();
		
		transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-1.0f);
		objectInActionBar.transform.position = new Vector3(objectInActionBar.transform.position.x,
		                                                   objectInActionBar.transform.position.y,
		                                                   originalPosition.z+1.0f);
		
		// With shouldKeepOnScreen set, the snap target and every SpriteRenderer and collider under
		// it are turned on at start.
		if (shouldKeepOnScreen)
		{
			if (objectToSnapTo.GetComponent<Renderer>()!= null)
			{
				objectToSnapTo.GetComponent<Renderer>().enabled=true;
			}
			
			EnableSpriteRendererAndCollider(objectToSnapTo,true);	
		}
	}
	
	public override void BeginMove()
	{
		this.isObjectSnapped=false;
		objectToSnapTo.GetComponent<Collider>().enabled=true;
		
		base.BeginMove();
	}
	
	public override void ReturnToHome()
	{
		this.isObjectSnapped=false;
		
		Bounds boundsGameObject=GetComponent<Collider>().bounds;
		Bounds boundsObject=objectToSnapTo.GetComponent<Collider>().bounds;
		bool intersects=boundsGameObject.Intersects(boundsObject);
		// The overlap is read before the target collider is turned off, because a disabled
		// collider reports empty bounds.
		objectToSnapTo.GetComponent<Collider>().enabled=false;		
		
		
		for (int i=0; intersects && i<parentsToDisable.Length;i++)
		{
			EnableSpriteRendererAndCollider(parentsToDisable[i], false);
		}
		
		if (intersects)
		{
			ShowGameObjects(true);
			this.isObjectSnapped=true;
			
			if(nextActionObject!=null)
			{
				nextActionObject.GetComponent<Collider>().enabled=true;
				nextActionObject.GetComponent<Renderer>().enabled=true;
				
				// Once snapped, this object's collider goes off, so only nextActionObject can be
				// picked up next.
				this.GetComponent<Collider>().enabled=false;
			}
		}
		
		base.ReturnToHome();
	}
	public override void ShowActionObject (bool flag)
	{
		base.ShowActionObject(flag);
		if (flag&&nextActionObject!=null)
		{
			// Showing this object in the bar hides nextActionObject again, undoing the hand-off
			// made by a successful snap.
			nextActionObject.GetComponent<Collider>().enabled=false;			
			nextActionObject.GetComponent<Renderer>().enabled=false;
		}
	}
	
	public void ShowGameObjects(bool flag)
	{
		//Set based on flag the parent object's renderer and collider and those of its children
		if (parentToEnable.GetComponent<Renderer>()!=null)
		{
			parentToEnable.GetComponent<Renderer>().enabled=flag;
		}
		if (parentToEnable.GetComponent<Collider>()!=null)
		{
			parentToEnable.GetComponent<Collider>().enabled=flag;
		}
		EnableSpriteRendererAndCollider(parentToEnable,flag);
		
			
	}
	
	/// <summary>
	/// GetComponentsInChildren includes the parent itself, so its own SpriteRenderer and collider
	/// are switched too; inactive children are skipped.
	/// </summary>
	private void EnableSpriteRendererAndCollider(GameObject parent, bool flag)
	{
		SpriteRenderer[] renderers=parent.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer child in renderers)
		{
			child.enabled=flag;
		}
		Collider[] colliders=parent.GetComponentsInChildren<Collider>();
		foreach (Collider col in colliders)
		{
			col.enabled=flag;	
		}
		
	}
}
