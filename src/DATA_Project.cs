/*
 * Gives access to project settings stored on the "Data Project" resource prefab. The component is
 * loaded once and cached, without searching the scene. It carries prefabs, a layer mask,
 * per-language translation files, scene names and feature switches.
 */
using UnityEngine;
using System.Collections.Generic;

public class DATA_Project : MonoBehaviour
{
	static DATA_Project instance;
	public static DATA_Project Instance
	{
		get
		{
			if (instance == null)
			{
				// A failed load leaves instance null, so the next access tries again.
				GameObject go = Resources.Load("Data Project") as GameObject;
				if (go != null)
				{
					instance = go.GetComponent<DATA_Project>();
				}
			}
			return instance;
		}
	}

	public GameObject PrefabCollideDefault;
	public LayerMask CannotDisableOnOverlap;
	public GameObject DataTray;
	
	public List<GameObject> SpawnWithSetupPrefab;

	[Header("To regenerate translations select 'Auto Populate Language Files' from component right click drop down. Ensure that you rename all the .strings files to .txt")]
	#region Language Files (@Hidden for now)
	[Tooltip("Right click on DATA_Project component and select 'Auto Populate Language Files' to regenerate files.\n\nEnsure that you rename all the .strings files to .txt")]
	public LanguageAssetPair[] Translations;
	
	/// <summary>
	/// Pairs a language code with the text asset that holds its translations.
	/// </summary>
	[System.Serializable]
	public class LanguageAssetPair
	{
		public string LanguageCode;
		public TextAsset TextAsset;
	}
	#endregion
	
	
	#region Content
	public string MainScene = "Example Menu";
	public string LoaderScene = "Core Loader";
	public string EntrySceneFromDashboard = "Scene EntryFromDashboard";
	#endregion
	#region Preferences
	public bool UseGestures = true;
	public bool DefaultCollideSounds = true;

	public bool ShowSidebar = true;
	#endregion

	public void Reset()
	{
	}
}
