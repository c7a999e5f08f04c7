/*
 * Once triggered, spins the record-player disk every frame while the player is on and a disk is
 * set.
 */
using UnityEngine;

public class CUSTOM_SpinDisk : ActionEvent {

	
	public float rotationAmount;
	/// <summary>
	/// Never reset here, so spinning resumes whenever playerOn becomes true again.
	/// </summary>
	private bool spinDisk;

	public override void OnEvent() {
		spinDisk = true;
	}
	
	private void Update() 
	{
		if(spinDisk && CUSTOM_PlayerRecordOn.playerOn && DiskOnRecordPlayer.disk){
			// Rotation is per frame, not per second, so spin speed depends on frame rate.
			DiskOnRecordPlayer.disk.transform.Rotate(new Vector3 (0, 0, -rotationAmount));		
		}
	}


}
