/*
 * A scene flag that FallingHandler reads from an object named IpadConfig to choose iPad regions.
 */
using UnityEngine;

public class UseIpadColliders : MonoBehaviour
{

    public bool useIpadRegions = false;
	
}//END CLASS
