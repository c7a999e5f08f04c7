/*
 * When Data.CameraTargetMain is assigned, Awake stretches that area's collider horizontally to
 * match the screen's aspect ratio. It then clones the resized area into a bare copy that keeps
 * only its BoxCollider2D, SCR_CameraTargetArea and Transform, adds SCR_NavigationOverlayData to
 * it, and stores it in Data.NavigationOverlay. The resize runs before the clone, so the copy
 * inherits the adjusted scale.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Events;
using TouchScript.InputSources;
using TouchScript.Layers;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using Daltevio;
public class CameraTargetMainManager : MonoBehaviour
{
	public SetupData Data;
	public void Awake ()
	{
		if (Data.CameraTargetMain != null)
		{
			Data.CameraTargetMain.GenerateBorders = true;			
			BoxCollider2D camBoxCollider = Data.CameraTargetMain.GetComponent<BoxCollider2D>();
			
			float referenceAspect = camBoxCollider.bounds.size.x / camBoxCollider.bounds.size.y;
			float aspect = (float)Screen.width / (float)Screen.height;
			
			// Only the x scale changes: a 16 by 10 collider (1.6) on a 1920x1080 screen (about
			// 1.78) has its x scale multiplied by about 1.11, and its height stays as it was.
			camBoxCollider.transform.localScale = new Vector3(camBoxCollider.transform.localScale.x * (aspect/referenceAspect), camBoxCollider.transform.localScale.y, camBoxCollider.transform.localScale.z);
			
			// generate navigation overlay structure
			SCR_ActionPanelData.overrideDestroy = true;
			// The static flag set just above stays true only while this copy is made.
			SCR_CameraTargetArea cameraTargetArea = Instantiate(Data.CameraTargetMain);
			SCR_ActionPanelData.overrideDestroy = false;
			var components = cameraTargetArea.GetComponents<Component>();
			for (int i = 0; i < components.Length; i++)
			{
				if (!(components[i] is BoxCollider2D || components[i] is SCR_CameraTargetArea || components[i] is Transform))
					DestroyImmediate(components[i]);
			}
			cameraTargetArea.gameObject.name = "Navigation Overlay Camera Target Area (Generated)";
			// The parent is set first and the world position second, so the copy lands exactly on
			// the original.
			cameraTargetArea.transform.parent = Data.CameraTargetMain.transform.parent;
			cameraTargetArea.transform.position = Data.CameraTargetMain.transform.position;
			cameraTargetArea.gameObject.AddComponent<SCR_NavigationOverlayData>();
			Data.NavigationOverlay = cameraTargetArea;
		}
	}
}
