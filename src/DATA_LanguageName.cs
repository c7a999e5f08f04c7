/*
 * Maps language codes to display names. Accessing inst loads the "Data Language Name" resource
 * and, while Languages is null, builds a case-insensitive dictionary from its serialized pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DATA_LanguageName : MonoBehaviour
{
	[Serializable]
	public class Data
	{
		public string Key;
		public string Name;
		public Data( string key, string name)
		{
			Key = key;
			Name = name;
		}
	}

	public string TranslationsFolder;
	public List<Data> Serialized;

	public Dictionary<string, string> Languages;
	public static DATA_LanguageName inst
	{
		get
		{
			var	this_ = Resources.Load<DATA_LanguageName>("Data Language Name");
			this_.Initialize();
			return	this_;
		}
	}

	public void Initialize()
	{
		if( Languages == null)
		{
			Languages = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase);
			// Keys that differ only in case, such as "en" and "EN", collide and make Add throw.
			foreach( var item in Serialized)Languages.Add( item.Key, item.Name);
		}		
	}
}
