/*
 * Tags a camera with its role; the Camera property looks the component up on every access, and
 * RequireComponent ensures there is one.
 */
using UnityEngine;

public enum CameraType
{
	Background = 0,
	Underlay = 1,
	Main = 2,
	ScissorOverlay = 3,
	Game = 4,
	Dynamic = 5
}

[RequireComponent(typeof(Camera))]
[System.Serializable]
public class CameraData : MonoBehaviour
{
	public CameraType Type;

	public Camera Camera
	{
		get
		{
			return GetComponent<Camera>();
		}
	}
}
