/*
 * Static wrappers forward calls to a Java plugin class, passing the current Unity activity to most
 * of them. A separate package-manager lookup tells whether another app can be launched.
 */
using System;
using UnityEngine;

public class MyPlugin : MonoBehaviour 
{

	/// <summary>
	/// Looked up anew on every access rather than cached.
	/// </summary>
	private static AndroidJavaObject activity {
		get {
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			return unity.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	private static AndroidJavaClass pluginClass {
		//http://docs.unity3d.com/ScriptReference/AndroidJavaClass-ctor.html
		get {return new AndroidJavaClass("com.daltevio.keyapp.My_Plugin");}
	}

	public static bool unityValidateSubscription(string unityPackageName)  {return pluginClass.CallStatic<bool>("unityValidateSubscription", activity, unityPackageName);}

	public static void finish()   			{pluginClass.CallStatic("finish", activity);}

	public static void launchApp(string packageName, string argument)   			{pluginClass.CallStatic("launchApp", activity, packageName, argument);}

	public static string setPreferenceString(string prefKey, string prefValue)   	{return pluginClass.CallStatic<string>("setPreferenceString", activity, prefKey, prefValue);}

	/// <summary>
	/// The only plugin call here that passes no activity.
	/// </summary>
	public static string deviceLanguage()   	{return pluginClass.CallStatic<string>("deviceLanguage");}

	public static string getPreferenceString(string prefKey)   	{return pluginClass.CallStatic<string>("getPreferenceString", activity, prefKey);}

	public static bool isAppInstalled(string bundleID)
	{
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaObject mPackageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

		try
		{
			// A package with no launchable activity yields null, so it counts as not installed.
			AndroidJavaObject mIntent = mPackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);

			if(mIntent != null)
			{
				return true;
			}
		}
		catch(Exception error)
		{
			// Any Java-side failure is logged and falls through to false.
			Debug.Log("exception" + error.Message);
		}
		return false;
	}

}
