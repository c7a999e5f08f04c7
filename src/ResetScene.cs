/*
 * Watches the camera controller's current index each frame and acts when it changes. Entering
 * index 0 calls Reset on every listed object, and entering index 1 calls Enable.
 */
using UnityEngine;

public class ResetScene : MonoBehaviour {
	public Camera mainCamera;
	public ResetObject[] objectsToReset;

	private CameraController cameraScript;
	int currentLevel = 0;


	// Use this for initialization
	void Awake () 
	{
		cameraScript = mainCamera.GetComponent<CameraController>();
		// Seeding with the starting index keeps the first Update from treating it as a change.
		currentLevel =  cameraScript.GetCurrentIndex();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (currentLevel != cameraScript.GetCurrentIndex()) 
		{
			currentLevel = cameraScript.GetCurrentIndex();
			if (currentLevel == 0)
			{
				for (int i = 0; i < objectsToReset.Length; i++)
				{
					objectsToReset[i].Reset();
				}
			}
			else if (currentLevel == 1)
			{
				for (int i = 0; i < objectsToReset.Length; i++)
				{
					objectsToReset[i].Enable();
				}
			}
		}
	}
}
