/*
 * Classifies the device from Screen.width into a general and a detailed device type. The static
 * constructor runs before the first getter call, so the result is computed once and kept for the
 * rest of the run. Any width not listed gives noDevice in both fields.
 */
using UnityEngine;

public class GetDeviceType {

	static GeneralDeviceType _generalDevice;
	static DetailedDeviceType _detailedDevice;

	public enum GeneralDeviceType{iPhoneDevice,iPadDevice,noDevice};
	public enum DetailedDeviceType{iPhone4,iPhone5,iPhone6,iPhone6Plus,iPad,iPadRetina,noDevice,iPadMini};

	/// <summary>
	/// Only exact pixel widths match, so a width such as 1135 or 1280 falls through to noDevice.
	/// </summary>
	static GetDeviceType(){

		//iPhone 5 and 5S
		if (Screen.width == 1136) {
			_generalDevice = GeneralDeviceType.iPhoneDevice;
			_detailedDevice = DetailedDeviceType.iPhone5;
		} else if (Screen.width == 960) { //iPhone 4 and 4S
			_generalDevice = GeneralDeviceType.iPhoneDevice;
			_detailedDevice = DetailedDeviceType.iPhone4;
		} else if(Screen.width == 1334){ //iPhone 6
			_generalDevice = GeneralDeviceType.iPhoneDevice;
			_detailedDevice = DetailedDeviceType.iPhone6;
		} else if(Screen.width == 1920){ //iPhone 6 plus
			_generalDevice = GeneralDeviceType.iPhoneDevice;
			_detailedDevice = DetailedDeviceType.iPhone6Plus;
		}else if(Screen.width == 1024){ // iPad
			_generalDevice = GeneralDeviceType.iPadDevice;
			_detailedDevice = DetailedDeviceType.iPad;
		}else if(Screen.width == 2048){ // iPad Retina
			_generalDevice = GeneralDeviceType.iPadDevice;
			_detailedDevice = DetailedDeviceType.iPadRetina;
		}else {
			_generalDevice = GeneralDeviceType.noDevice;
			_detailedDevice = DetailedDeviceType.noDevice;
		}
	}

	public static GeneralDeviceType GetGeneralDevice(){return _generalDevice;}
	public static DetailedDeviceType GetDetailedDevice(){return _detailedDevice;}
}
