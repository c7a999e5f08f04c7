/*
 * Forces landscape-right screen orientation in Awake, before any Start runs.
 */
using UnityEngine;

public class SetScreenOrientation : MonoBehaviour {

	public bool isVertical;
	public bool isHorizontal= true;

	void Awake(){

		Screen.orientation = ScreenOrientation.LandscapeRight;

	}

}
