/*
 * Shows and keeps the canvas for the iOS device type, once across scene loads. iPhone gets the
 * iPhone canvas, and every other type gets the iPad canvas.
 */
using UnityEngine;

public class SelectCanvas : MonoBehaviour {
	
	public GameObject IPhoneCanvas;
	public GameObject IPadCanvas;
	
	public void Awake()
	{
		var iosType = Globals.GetIOSType();
		
		IPhoneCanvas.SetActive(false);
		IPadCanvas.SetActive(false);
		
		// If a persistent singleton already exists, both canvases stay inactive.
		var persistentObject = FindObjectOfType<SCR_PersistentSingleton>();
		var singleton = persistentObject != null;
		
		if (iosType == IOSType.iPhone){

			if(!singleton){
				IPhoneCanvas.SetActive(true);
				DontDestroyOnLoad(IPhoneCanvas);
			}
			
		}else{
			
	
			if(!singleton){
				IPadCanvas.SetActive(true);
				DontDestroyOnLoad(IPadCanvas);
			}
		}
		
	}
}
