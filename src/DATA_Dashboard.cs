/*
 * Holds project-wide dashboard settings on one component, found in the scene or loaded from a
 * resource prefab. It also offers static helpers: a fixed product flavor that is sent to Amplitude
 * as a user property when the app resumes, and text shaping that prepares Arabic-script and Hindi
 * translations for display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Per-scene on/off flags: a default, plus one each for WebGL, iOS and Android.
/// </summary>
[Serializable]
public class SceneBuildOverride
{
	public string SceneName;
	public bool DefaultEnabled;
	public bool WebGLEnabled;
	public bool IOSEnabled;
	public bool AndroidEnabled;
}

public class DATA_Dashboard : MonoBehaviour
{
	public const string AmplitudeFlavorKey = "Product Flavor";
	
	static DATA_Dashboard instance;
	/// <summary>
	/// Prefers a component already in the scene, then the one on the "Data Dashboard" resource
	/// prefab, which is returned without being instantiated; a null result is retried on the next
	/// access.
	/// </summary>
	public static DATA_Dashboard Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<DATA_Dashboard>();
				if (instance == null)
				{
					GameObject go = Resources.Load("Data Dashboard") as GameObject;
					if (go != null)
					{
						instance = go.GetComponent<DATA_Dashboard>();
					}
				}
			}
			return instance;
		}
	}

	public enum ProductFlavor
	{
		iOS,
		SamsungKids,
		Nabi,
		GooglePlay,
		Undefined
	}

	[Space(10)]
	public DATA_TitleAnimation TitleAnimation;

	public SceneBuildOverride[] SceneBuildOverrides;
	
	#region Intro Video

	[Header("Intro Video")]
	public bool PlayInEditor = true;
	public Color VideoBackground = new Color(228f/255f, 239f/255f, 228f/255f);
	
	#endregion
	
	
	#region Amplitude

	public string AmplitudeKey
	{
		// Returns the Android key on every platform.
		get { return AndroidAmplitudeKey;}
	}
	#region Amplitude Code

	/// <summary>
	/// Maps the flavor to its display name; since GetAmplitudeFlavor always returns GooglePlay,
	/// this yields "Google Play".
	/// </summary>
	public static string GetAmplitudeFlavorName()
	{
		switch(GetAmplitudeFlavor())
		{
		case ProductFlavor.iOS:
			return "iOS";
		case ProductFlavor.SamsungKids:
			return "Samsung Kids";
		case ProductFlavor.Nabi:
			return "Nabi";
		case ProductFlavor.GooglePlay:
			return "Google Play";
		case ProductFlavor.Undefined:
			return "Product Flavor Undefined";
		default:
			return "Product Flavor Undefined";
		}
	}

	public static ProductFlavor GetAmplitudeFlavor()
	{

		return ProductFlavor.GooglePlay;
	}

	public static void OnApplicationPauseCallback(bool pauseStatus)
	{
		// Acts only on resume, when pauseStatus is false, by setting the "Product Flavor" user
		// property.
		if (pauseStatus == false) {
			var flavorName = GetAmplitudeFlavorName ();
			var d = new Dictionary<string, object>();
			d.Add(AmplitudeFlavorKey, flavorName);
			Amplitude.Instance.setUserProperties(d);
		}
	}
	/// <summary>
	/// All three keys load data saved under the old field name, so an old value fills each of them.
	/// </summary>
	[FormerlySerializedAs("AmplitudeKey")]
	public string IOSAmplitudeKey = "YOUR_API_KEY_HERE";
	[FormerlySerializedAs("AmplitudeKey")]
	public string AndroidAmplitudeKey = "YOUR_API_KEY_HERE";
	[FormerlySerializedAs("AmplitudeKey")]
	public string WebGLAmplitudeKey = "YOUR_API_KEY_HERE";

	
	#endregion
	#endregion
	#region Data Processing

	#region Processing
	public string GotoScene = "Scene Example";

	/// <summary>
	/// The switch is case-sensitive: "ar" is shaped, but "AR" passes through unchanged.
	/// </summary>
	public static string ProcessTranslation(string language, string translation)
	{
		switch (language)
		{
		case "ar":
		case "fa":
		case "ur":
			// Joined letter forms, each line turned for a renderer that draws left to right.
			string[] lines = translation.Split('\n');
			// Each line is reversed on its own so line order is kept: if reshaping leaves the text
			// as it is, "ab\ncd" becomes "ba\ndc".
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = Reverse(UnicodeForPersian.PersianReshape.reshape(lines[i]));
			}
			return string.Join("\n", lines);
		case "hi":
			return HindiReshape.changeHindiGlyph(translation);
		}
		return translation;
	}

	/// <summary>
	/// Reverses UTF-16 code units, not whole characters.
	/// </summary>
	public static string Reverse(string s)
	{
		char[] arr = s.ToCharArray();
		System.Array.Reverse(arr);
		return new string(arr);
	}
	#endregion
	#region Strings

	#region Language

	#region Publishing

	#region Unknown, Old
	public List<string> languagesIOS = new List<string>();
	public List<string> languagesAndroid = new List<string>();
	public List<string> languagesWeb = new List<string>();


	#endregion
	#endregion

	#region Validation
	public bool validLanguage(string languageCode)
	{
		return true;
	}
	#endregion
	#endregion
	#endregion
	#endregion
}
