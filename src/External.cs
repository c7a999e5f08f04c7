/*
 * Answers device and dashboard queries, mostly with fixed values or no-ops, while keeping a few
 * settings. The dashboard colour is kept in a static field. The language is read from and written
 * to CONTENT_SaveLoadSetup. SetOptimization records the original screen size on its first call
 * only.
 */
using System;
using UnityEngine;

public static class External
{
    private static int widthOrig = -1;
    private static int heightOrig = -1;
    public static IOSType GetIOSType()
    {
        IOSType iosType = IOSType.iPad;
        // A dpi of zero or less falls back to 200. For example, 1920x1080 at 400 dpi gives a
        // diagonal of about 2203 px, or about 5.5 inches, which counts as iPhone.
        float density = Screen.dpi <= 0 ? 200 : Screen.dpi;        
        double screenSize = Math.Sqrt(Screen.width*Screen.width + Screen.height*Screen.height);
		double inches = screenSize/density;
		if (inches <= 6) {
			iosType = IOSType.iPhone;
		}
		else {
			iosType = IOSType.iPad;
		}
        return iosType;
    }

    public static bool IsHighEndDevice()
    {
        return true;
    }

    public static float DashboardGetRetinaScale()
    {
        // Rounds dpi to a multiple of 163, never below 1: 326 dpi gives 2, 401 gives 2 and 120
        // gives 1.
        return Mathf.Max(1, Mathf.Round(Screen.dpi / 163f));
    }
	
	public static void SetOptimization() {
		Time.fixedDeltaTime = 1.0f/60.0f;
		// Setting this equal to the fixed step means game time advances by at most one physics
		// step per frame.
		Time.maximumDeltaTime = 1.0f/60.0f;
		// The -1 sentinels mean this block runs only on the first call, and the resolution is
		// halved only when the pixel count then exceeds 1,000,000,000.
		if (widthOrig == -1  && heightOrig == -1) {
			widthOrig = Screen.width;
			heightOrig = Screen.height;
			if (widthOrig*heightOrig > 1000000000) {
				Screen.SetResolution(Screen.width /  2, Screen.height / 2, true);
			}
		}
		
	}
	
	public static int DashboardShouldAutoContinue() {
		return 1;
	}
	
	public static void PopUnityViewController() {
	}
	
	public static string DashboardCurrentUserId() {
		return "testUser";
	}
	
	/// <summary>
	/// Held as a comma-separated string of colour components; it lives only in memory and starts
	/// from this default.
	/// </summary>
	private static string currentColor = "243, 161, 0";
	public static string DashboardGetColor() {
		return currentColor;
	}
	
	public static void DashboardSetColor(string color) {
		currentColor = color;
	}
	
	public static string DashboardGetLanguage() {
		string language = Daltevio.TBTranslationManager.currentLanguageCode;
		// The stored language wins only if GetString invokes the callback before it returns.
		// Otherwise the current translation language code is returned.
		CONTENT_SaveLoadSetup.Instance.GetString("Language", 
				(a) => {
					language = a;
				});
		return language;
	}
	
	public static void DashboardSetLanguage(string language) {
		CONTENT_SaveLoadSetup.Instance.SetString("Language", language);
	}
	
	public static int DashboardVideoCameraAllowed() {
		return 1;
	}
	
    public static string DashboardGetLanguagesSetByUser()
    {
        return CONTENT_LanguageCode.inst.DashboardGetLanguagesSetByUser();
    }
	
	public static int DashboardStateIdentifier() {
		return 0;
	}
	
	public static void DashboardSetStatusBarVisible(int visible) {
	}
	
	public static void DashboardShowU3dxtInitalizeBegin() {
	}
	
	public static void DashboardShowU3dxtInitalizeEnd() {
	}
	
	public static void DashboardShowPDF(string language) {
	}
	
	public static void DashboardShowAlert(string title, string message, string dismissMessage) {
		// Alerts are only written to the log; dismissMessage appears in brackets.
		Debug.Log("ALERT: "+title+" >>> "+message+" ["+dismissMessage+"]");
	}
	
	public static void DashboardShowAlertAndSettings(string title, string message, string dismissMessage) {
		DashboardShowAlert(title, message, dismissMessage);
	}
	
	public static int DashboardImageLibraryAllowed() {
		return 1;
	}
	
	public static void OnHomeButtonClick()
    {
        // Saves the current language before loading the dashboard scene, so the dashboard can read
        // it back through DashboardGetLanguage.
        DashboardSetLanguage(Daltevio.TBTranslationManager.currentLanguageCode);
        Application.LoadLevel("Scene Dashboard");
    }
}
