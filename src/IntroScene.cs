/*
 * Configures the intro scene for the iOS device type. It shows the matching positioning object,
 * points the setup data's main camera target at the matching area, and creates the matching
 * persistent canvas once.
 */
using UnityEngine;

public class IntroScene : MonoBehaviour
{
	public SetupData Data;

	public SCR_CameraTargetArea IPhoneTarget;
	public SCR_CameraTargetArea IPadTarget;
	
	public GameObject IPhonePositioning;
	public GameObject IPadPositioning;

	public GameObject IPhoneCanvas;
	public GameObject IPadCanvas;
	
	
	public void Awake()
	{
		var iosType = Globals.GetIOSType();
		
		// Both canvases start inactive, so a canvas only shows when this load is the one that
		// keeps it.
		IPhoneCanvas.SetActive(false);
		IPadCanvas.SetActive(false);
		
		var persistentObject = FindObjectOfType<SCR_PersistentSingleton>();
		// An existing SCR_PersistentSingleton means a persistent canvas already exists, so neither
		// canvas is activated or kept.
		var singleton = persistentObject != null;
		
		if (iosType == IOSType.iPhone){
			IPadPositioning.SetActive(false);
			IPhonePositioning.SetActive(true);
			Data.CameraTargetMain = IPhoneTarget;
			
			if(!singleton){
				IPhoneCanvas.SetActive(true);
				DontDestroyOnLoad(IPhoneCanvas);
			}
			
		}else{
			
			IPadPositioning.SetActive(true);
			IPhonePositioning.SetActive(false);
			Data.CameraTargetMain = IPadTarget;
			
			if(!singleton){
				IPadCanvas.SetActive(true);
				DontDestroyOnLoad(IPadCanvas);
			}
		}
		
	}

	public void Start()
	{
		// Called in Start, after every Awake in the scene has run.
		External.DashboardVideoCameraAllowed();
	}
}
