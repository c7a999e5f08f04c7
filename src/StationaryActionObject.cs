/*
 * Holds a count of attached objects. ScrollableActionBar counts the main object in it and moves
 * the next count-1 entries along with it.
 */
using UnityEngine;

public class StationaryActionObject : MonoBehaviour {
	public int numberOfObjectsAttached=1;
	
	public int GetNumberOfObjectsAttached ()
	{
		return numberOfObjectsAttached;
	}
}
