/*
 * Sends the event the first time x leaves the range from leftBorderX to rightBorderX, and never
 * re-arms.
 */
using UnityEngine;

public class Custom_OnExitScreen : Trigger 
{

	public float leftBorderX;
	public float rightBorderX;
	private bool hasTriggered;
	
	public void Update () 
	{	
		if (!hasTriggered) 
		{
			if (gameObject.transform.position.x > rightBorderX || gameObject.transform.position.x < leftBorderX)
			{
				SendEvent ();
				hasTriggered = true;
			}
		}
	}
}
