/*
 * An ActionObject that checks its bounds against each entry of objectsToReplace when a drag is
 * released. If any entry overlaps, the last overlapping one is sent home; otherwise this object
 * returns home itself.
 */
using UnityEngine;


public class ActionObjectReplace : ActionObject
{
	
	public ActionObject[] objectsToReplace;

	
	protected override void releasedHandler(object sender, System.EventArgs e)
	{
		ReplaceObjects();
	}
	
	protected void ReplaceObjects ()
	{
		int index = -1;
		for (int i=0; i<objectsToReplace.Length; i++)
		{
			Bounds thisBounds=gameObject.GetComponent<Collider>().bounds;
			Bounds otherBounds=objectsToReplace[i].GetComponent<Collider>().bounds;
			bool intersects=thisBounds.Intersects(otherBounds);
			if (intersects)
			{
				index=i;
				
			}
		}
		if (index < 0)
		{
			this.ReturnToHome();
		}
		else
		{
			objectsToReplace[index].ReturnToHome();
			
		}
	}
	
	
	
}
