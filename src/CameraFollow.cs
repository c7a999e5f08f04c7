/*
 * Copies the master camera's orthographic size just before this camera renders, so both show the
 * same zoom.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Camera MasterCamera;
	
	public void OnPreRender()
	{
		GetComponent<Camera>().orthographicSize = MasterCamera.orthographicSize;
	}
}
