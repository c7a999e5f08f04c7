/*
 * On pan release, checks whether this object overlaps objectToInteractWith. On a miss, it goes
 * back to the position recorded at Start and shows itself again. On a hit, it hides itself. If it
 * also overlaps one of objectsToReplace, the first such entry is moved back to its recorded Start
 * position, and its renderer is shown or hidden according to shouldShowOnAwake.
 */
using UnityEngine;

public class ActionOnCloseUpReplace : ActionObjectOnCloseUp
{
	
	public ActionObjectOnCloseUp[] objectsToReplace;
	public GameObject objectToInteractWith;
	
	protected Vector3 originalPosition;
	
	private Vector3[] actionObjectOriginalPositions;
	
	protected override void Start()
	{

		base.Start();
		
		// Filled after base.Start and index-aligned with objectsToReplace, so each entry's home is
		// its position at that moment.
		actionObjectOriginalPositions= new Vector3[objectsToReplace.Length];
		originalPosition=transform.position;
		
		for(int i=0; i<objectsToReplace.Length; i++)
		{
			actionObjectOriginalPositions[i]=objectsToReplace[i].transform.position;
		}
		
	}
	
	protected virtual void OnEnable()
	{
		GetComponent<TouchScript.Gestures.PanGesture>().PanCompleted += releasedHandler;
	}
	
	protected virtual void OnDisable()
	{
		GetComponent<TouchScript.Gestures.PanGesture>().PanCompleted -= releasedHandler;
	}
	
	protected virtual void releasedHandler(object sender, System.EventArgs e)
	{
		ReplaceObjects();
	}
	
	protected void ReplaceObjects ()
	{
		int index = -1;
		Bounds boundsThis=GetComponent<Collider>().bounds;
		Bounds boundsOther=objectToInteractWith.GetComponent<Collider>().bounds;
		
		bool intersects=boundsThis.Intersects(boundsOther);
		
		if (intersects)
		{
			for (int i=0; i<objectsToReplace.Length; i++)
			{
				Bounds otherBounds=objectsToReplace[i].GetComponent<Collider>().bounds;
				bool intersects2=boundsThis.Intersects(otherBounds);
				if (intersects2)
				{
					index=i;
					break;
				}
			}
		}
		
		if (intersects)
		{
			if (GetComponent<Renderer>())
			{
				GetComponent<Renderer>().enabled=false;
			}
			if (index >= 0)
			{
				objectsToReplace[index].transform.position=actionObjectOriginalPositions[index];
				if (objectsToReplace[index].GetComponent<Renderer>())
				{
					objectsToReplace[index].GetComponent<Renderer>().enabled=true;
				}
				// Overrides the enable just above, so an entry flagged shouldShowOnAwake ends up
				// hidden.
				if (objectsToReplace[index].shouldShowOnAwake)
				{
					objectsToReplace[index].GetComponent<Renderer>().enabled=false;
				}
			}

		}
		else
		{
			ReturnToHome();	
		}
		
	}
	
	/// <summary>
	/// Restores the position captured in this class's Start and shows the renderer again.
	/// </summary>
	public virtual void ReturnToHome()
	{
		transform.position=originalPosition;
		GetComponent<Renderer>().enabled=true;
	}
	
}
