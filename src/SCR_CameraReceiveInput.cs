/*
 * Gives this object a dynamic CameraData and keeps it registered with the input managers while it
 * is enabled. Registration waits until the end of the frame. Disabling unregisters it from
 * whichever managers still exist.
 */
using UnityEngine;
using System.Collections;

public class SCR_CameraReceiveInput : MonoBehaviour
{
	public void Awake()
	{
		var camera = gameObject.AddComponent<CameraData>();
		camera.Type = CameraType.Dynamic;
	}

	public void OnEnable()
	{
		StartCoroutine(OnEnableEnumerator());
	}

	IEnumerator OnEnableEnumerator()
	{
		yield return new WaitForEndOfFrame();
		InputManager.Instance.AddCamera(GetComponent<CameraData>()); 
		if(_NewInputManager.Instance != null) _NewInputManager.Instance.AddCamera(GetComponent<CameraData>());
	}

	public void OnDisable()
	{
		if(InputManager.Instance != null)
		{
			InputManager.Instance.RemoveCamera(GetComponent<CameraData>());
		}
		if(_NewInputManager.Instance != null) _NewInputManager.Instance.RemoveCamera(GetComponent<CameraData>());
	}
}
