/*
 * A lazily created singleton that reads and writes PlayerPrefs strings under a shared key prefix.
 * It runs an overridable load hook on Awake and a save hook on pause, disable and quit.
 */
using UnityEngine;
using System;

public class CONTENT_SaveLoadSetup : MonoBehaviour
{

	private static CONTENT_SaveLoadSetup inst;

	private string Prefix = "Homes";

	public static CONTENT_SaveLoadSetup Instance 
	{
		get
		{
			// If no instance exists on first access, a new GameObject is built to host the
			// component.
			if (inst == null) {
				var go = new GameObject ("Save Load Setup");
				inst = go.AddComponent<CONTENT_SaveLoadSetup>();
			}
			return inst;
		}
	}

	protected virtual void InternalSave() {}

	protected virtual void InternalLoad() {}

	public void Awake ()
	{
		InternalLoad ();
	}

	protected void OnApplicationPause ()
	{
		InternalSave ();
	}

	public void OnDisable ()
	{
		InternalSave ();
	}

	protected void OnApplicationQuit ()
	{
		InternalSave ();
	}

	public void GetString(string key, params Action<string>[] callback)
	{
		// For example, "Level" is stored as "HomesLevel".
		key = Prefix + key;
		// A missing key invokes no callback, and each callback receives the same stored value.
		if (PlayerPrefs.HasKey (key)) {
			foreach(var a in callback)
				a( PlayerPrefs.GetString (key));
		}
	}

	public void SetString(string key, string value)
	{
		key = Prefix + key;
		PlayerPrefs.SetString (key, value);
	}

}
