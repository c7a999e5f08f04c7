/*
 * Publishes its disk object through a static field shared by all instances.
 */
using UnityEngine;

public class DiskOnRecordPlayer : ActionEvent
{
	public SCR_InGameObject diskObject;
	/// <summary>
	/// Set by the most recent OnEvent of any instance and read by CUSTOM_SpinDisk. It survives
	/// scene loads until reassigned.
	/// </summary>
	public static SCR_InGameObject disk = null;
	
	override public void OnEvent()
    {
    	disk = diskObject;
    }
}
