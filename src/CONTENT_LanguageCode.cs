/*
 * Works out which languages the app uses. A one-time static setup fills a country-to-languages
 * table from the serialized list on the "Language Code" resource. It takes the user's language
 * list from PlayerPrefs, or else from the device's country, and picks a default display language
 * from the device locale. Going through inst triggers that setup; Save writes the user list back
 * as one comma-joined string that the setup later splits again.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
public class CONTENT_LanguageCode : MonoBehaviour
{
	[Serializable]
	public class Item
	{
		public string Key;
		public List<string> String;
	}
	public List<Item> countriesSerialized;
	
	private static List<string> languagesSetByUser = new List<string>();
	private static Dictionary<string, List<string>> countries = new Dictionary<string, List<string>>();
	private static bool hasInitialized;
	private static string defaultLanguage = "en";
	
	/// <summary>
	/// Loads the resource on every access, but only the first call does any setup, because
	/// Initialize checks hasInitialized; a missing resource leaves this_ null and the next line
	/// throws.
	/// </summary>
	public static CONTENT_LanguageCode inst
	{
		get
		{
			var	this_ = Resources.Load<CONTENT_LanguageCode>("Language Code");
			
			Initialize(this_.countriesSerialized);
			return this_;
		}
	}
	
	public List<String> LanguagesSetByUser
	{
		// Touching inst forces Initialize to run before the static list is read or replaced; a new
		// value is not stored until Save is called.
		get { var this_ = inst; return languagesSetByUser; }
		set { var this_ = inst; languagesSetByUser = value; }
	}
	
	public string DefaultLanguage
	{
		get
		{ return defaultLanguage; }
	}
	
	public static void Initialize(List<Item> serialized)
	{
		if(hasInitialized == false)
		{
			hasInitialized = true;
			
			countries.Clear();
			foreach( var item in serialized)countries.Add(item.Key, item.String);
			
			string country = GetCountry();
			// Unknown countries fall back to "us", so the data needs a "us" row with at least one
			// language or the lookups below throw; for example, "en_GB" gives "gb", and with no
			// "gb" row "us" is used.
			if(countries.ContainsKey(country) == false)country = "us";
			
			//check if languages set by user
			if(PlayerPrefs.HasKey("languagesSetByUser"))
			{
				string languagesSetByUserString = PlayerPrefs.GetString("languagesSetByUser");
				// A stored empty string splits into one empty element, which the final check turns
				// into "en".
				languagesSetByUser = new List<String>(languagesSetByUserString.Split(','));
			}
			else
			{
				//No pref set by user, get from offline file
				languagesSetByUser = countries[country];
			}
			
			//default to first in list
			defaultLanguage = countries[country][0];
			
			//default to device language
			string deviceLanguage = GetDeviceLanguage();
			// Tries the full device code first, such as "zh-Hans", then only its first two
			// characters; the country's first language stays default if neither is accepted.
			if(deviceLanguage.Length >= 2)
			{
				if(DATA_Dashboard.Instance.validLanguage(deviceLanguage))
				{
					defaultLanguage = deviceLanguage;
				}
				else
				{
					deviceLanguage = deviceLanguage.Substring(0,2);
					if(DATA_Dashboard.Instance.validLanguage(deviceLanguage))
					{
						defaultLanguage = deviceLanguage;
					}
				}
			}
			
			
			// When the list came from the table it is the same List object as the dictionary
			// entry, so the Add or replacement below also changes that entry.
			if(languagesSetByUser.Count==0)
			{
				languagesSetByUser.Add ("en");
			}
			else if(languagesSetByUser[0] == string.Empty)
			{
				languagesSetByUser[0] = "en";
			}
		}
	}
	
	public void Save()
	{
		PlayerPrefs.SetString("languagesSetByUser", DashboardGetLanguagesSetByUser());
	}
	
	public static string GetCountry()
	{
		try 
		{
			// Keeps the text after the last underscore, lowercased: "en_US" gives "us", and "fr"
			// with no underscore is returned whole. Any exception yields "us".
			string culture = MyPlugin.deviceLanguage();
			int lastUnderscore = culture.LastIndexOf("_");
			if (lastUnderscore >= 0)
			{
				culture = culture.Substring(lastUnderscore+1);
			}
			string lowerCase = culture.ToLowerInvariant();
			return lowerCase;
		} 
		catch (Exception)
		{
		}
		
		return "us";
	}
	
	
	//used for getting the device language to translate
	static string _lastLanguageGotten = "en";
	static string _lastLanguageResult = "en";
	public static string GetDeviceLanguage()
	{
		try
		{
			//Use locale if possible
			string lowerCase = MyPlugin.deviceLanguage().ToLowerInvariant();
			
			//redundant calls to Android
			if(_lastLanguageGotten == lowerCase)
			{
				return (_lastLanguageResult);
			}
			// The result is reset to "en" before mapping, so if a later step throws, "en" stays
			// cached for this locale.
			_lastLanguageGotten = lowerCase;
			_lastLanguageResult = "en";
			
			
			
			// Maps "fil…" to "tl" and "iw…" to "he". Below, "zh_cn" and "zh_sg" map to "zh-Hans";
			// "zh_tw", "zh_hk" and "zh_mo" map to "zh-Hant"; any other code keeps two characters,
			// so "pt_br" gives "pt".
			if(lowerCase.Length >= 3 && string.Compare(lowerCase.Substring(0,3),"fil",true) == 0)lowerCase = "tl";//tagalog
			else if(lowerCase.Length >= 2 && string.Compare(lowerCase.Substring(0,2),"iw",true) == 0)lowerCase = "he";//hebrew
			
			//Hack for Chinese since internally it's zh-Hans and zh-Hant but is output as zh-CN or zh-TW
			if(lowerCase.StartsWith("zh_cn"))
			{
				lowerCase = "zh-Hans";
			}
			else if(lowerCase.StartsWith("zh_sg"))
			{
				lowerCase = "zh-Hans";
			}
			else if(lowerCase.StartsWith("zh_tw"))
			{
				lowerCase = "zh-Hant";
			}
			else if(lowerCase.StartsWith("zh_hk"))
			{
				lowerCase = "zh-Hant";
			}
			else if(lowerCase.StartsWith("zh_mo"))
			{
				lowerCase = "zh-Hant";
			}
			else if(lowerCase.StartsWith("zh_hans"))
			{
				lowerCase = "zh-Hans";
			}
			else if(lowerCase.StartsWith("zh_hant"))
			{
				lowerCase = "zh-Hant";
			}
			else if(lowerCase.Length >= 2 && string.Compare(lowerCase.Substring(0,2),"zh",true) == 0)
			{
				//default to simplified because overwhelming majority of Chinese.
				lowerCase = "zh-Hans";
			}
			//default to two characters
			else if(lowerCase.Length >= 2)
			{
				lowerCase = lowerCase.Substring(0,2);
			}
			
			if(DATA_Dashboard.Instance.validLanguage(lowerCase))
			{
				_lastLanguageResult = lowerCase;
				return (lowerCase);
			}
		}
		catch (Exception)
		{}
		
		
		return "en";
	}
	
	
	
	
	/// <summary>
	/// Joins with commas and no trailing separator: ["en","fr"] gives "en,fr", and an empty list
	/// gives "", which Initialize reads back as "en".
	/// </summary>
	public string DashboardGetLanguagesSetByUser()
	{
		StringBuilder builder = new StringBuilder();
		for(int n = 0; n < languagesSetByUser.Count; n++)
		{
			if(n != 0)
				builder.Append(',');
			builder.Append(languagesSetByUser[n]);
		}
		return builder.ToString();
	}
}

public static class DashboardExternal
{
	#region php
	/// <summary>
	/// Static entry point that goes through inst, so calling it also runs the one-time language
	/// setup.
	/// </summary>
	public static string DashboardGetLanguagesSetByUser()
	{
		return CONTENT_LanguageCode.inst.DashboardGetLanguagesSetByUser();
	}
	#endregion
}
