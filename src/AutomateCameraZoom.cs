/*
 * Loads the RoomState HomeData on enable and, if its room is 1, starts the camera animation after
 * the base Start has run.
 */
using UnityEngine;

public class AutomateCameraZoom : CameraZoom 
{
	private HomeData homeData;

	protected override void OnEnable()
	{
		base.OnEnable();
		homeData = StateStorage.LoadData<HomeData>("RoomState");
	}

	protected override void Start()
	{
		base.Start();
		if (homeData.room==1) _cameraControlScript.BeginCameraAnimation();
	}
}
