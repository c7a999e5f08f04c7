/*
 * Translates interface text by key for a given language code. Each language's strings files are
 * loaded from Resources the first time that code is requested, then cached for later lookups. Both
 * public calls first switch the current language, then look the key up case-insensitively.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Daltevio
{
  // Currently reads from Resources/{code}.lproj/Localizable.strings

  public static class TBTranslationManager
  {
    const string folderAndFile = ".lproj/Localizable";
    static string _currentLanguageCode;
    static Dictionary<string, string> _currentLanguage;

	/// <summary>
	/// Parsed languages are cached by code, ignoring case, so "fr" and "FR" share one dictionary
	/// once it is loaded.
	/// </summary>
	static Dictionary<string, Dictionary<string, string>> _allLanguages = new Dictionary<string, Dictionary<string, string>>(System.StringComparer.OrdinalIgnoreCase);

    public static string currentLanguageCode { get { return _currentLanguageCode; } }

    public static bool hasTranslationFor(string key, string language)
    {
      updateCurrentLanguage(language);
      return _currentLanguage.ContainsKey(key);
    }

    public static string translate(string key, string language)
    {
      updateCurrentLanguage(language);

      string result;
      if (_currentLanguage.TryGetValue(key, out result))
      {
        return result;
      }
      // An unknown key is returned unchanged, so callers display the key itself.
      return key;
    }


    static void updateCurrentLanguage(string language)
    {
      // If the code is the same as on the last call, the current dictionary is kept and the cache
      // is not touched.
      if (language == _currentLanguageCode)
      {
        return;
      }
      _currentLanguageCode = language;
      
      if (!_allLanguages.TryGetValue(_currentLanguageCode, out _currentLanguage)) 
		{
        _currentLanguage = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        // The dictionary is cached before parsing, so a language whose files are missing stays
        // cached as empty and every translate call returns the key.
        _allLanguages.Add(_currentLanguageCode, _currentLanguage);
        // The base file loads first and the App/ file second; parsing never overwrites, so a key
        // present in both keeps the base file's value.
        parseTextAsset(textAsset(string.Empty));
        parseTextAsset(textAsset("App/"));
      }
    }

    static void parseTextAsset(TextAsset asset)
    {
      if (asset != null)
      {
        string text = asset.text;
        // Example: the line "Hello" = "Bonjour"; loses its final semicolon, splits on '=' into two
        // parts, and trims spaces and quotes to give key Hello and value Bonjour; lines without
        // exactly one '=' are skipped.
        foreach (string line in text.Split(new [] {'\n'}))
        {
          string l = line.TrimEnd(new[] {';'}); // no final ;
          string[] parts = l.Split(new[] {'='});
          if (parts.Length == 2)
          {
            string key = parts[0];
            string value = parts[1];
            char[] trimChars = new[] { ' ', '"'}; // trim spaces and double quotes
            key = key.Trim(trimChars);
            value = value.Trim(trimChars);

            if (!_currentLanguage.ContainsKey(key))
            {
              _currentLanguage.Add(key, value);
            }
            
          }
        }

      }
    }

	static TextAsset textAsset(string prependPath = "")
	{
		// Example: for code fr with App/, the path is App/fr.lproj/Localizable, which
		// Resources.Load looks up without a file extension.
		string path = prependPath + _currentLanguageCode + folderAndFile;
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
		{
			Debug.Log("Could not find text asset: " + path);
		}
        return asset;
	}
  }
}
