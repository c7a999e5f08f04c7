/*
 * Activates the iPad or iPhone folder and canvas according to the device type. Neither set is
 * deactivated here.
 */
using UnityEngine;

public class CUSTOM_SelectDisplay : MonoBehaviour {

	public GameObject ipadFolder;
	public GameObject iphoneFolder;

	public GameObject ipadCanvas;
	public GameObject iphoneCanvas;

	void Awake()
	{
		if (GetDeviceType.GetGeneralDevice() == GetDeviceType.GeneralDeviceType.iPadDevice){
			ipadFolder.SetActive(true);
			ipadCanvas.SetActive(true);
		}
		else if (GetDeviceType.GetGeneralDevice() == GetDeviceType.GeneralDeviceType.iPhoneDevice){
			iphoneFolder.SetActive(true);
			iphoneCanvas.SetActive(true);
		}
	}
}
