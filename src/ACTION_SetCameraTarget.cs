using UnityEngine;

// Sets the camera to track the target. IE the kid looks to the right of the screen.
public class ACTION_SetCameraTarget : ActionEvent
{
	public SCR_CameraTargetArea TargetArea;

	public override void OnEvent()
	{
		FindObjectOfType<CameraManager>().SetTarget( TargetArea );
	}
}
