/*
 * TranslationManager forwards to LocalizationManager.Instance, which is created on first use from
 * a Resources prefab and kept across scene loads. The manager stores the current language code,
 * taken from External.DashboardGetLanguage on Awake and Refresh or set through SetLanguage,
 * together with a visibility flag. Whenever either changes, both are pushed to every
 * SCR_LocalizedLabel. Translate works line by line through TBTranslationManager, and the result
 * then passes through DATA_Dashboard.ProcessTranslation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Daltevio;

using UnityEngine.SceneManagement;
using System.Globalization;

public static class TranslationManager
{
    public static LocalizationManager Instance
    {
        get { return LocalizationManager.Instance; }
    }
}

public class LocalizationManager : MonoBehaviour
{
    private bool isVisible;

    private static LocalizationManager instance;
    private static Predicate<LanguageAssetPair> nm;
    private const string PrefabName = "Prefab_LocalizationManager";

    public LanguageAssetPair[] LanguageAssetPairs;
    public LanguageAssetPair[] Translations { get { return LanguageAssetPairs; } }

    private string pairDictionaryLanguage = string.Empty;
    public Dictionary<string, string> Pairs;
    private string languageCode = "ja";

    public string LanguageCode
    {
        get 
        {
            // In the dashboard scene the getter reports the default language from
            // CONTENT_LanguageCode, not the stored code.
            if (SceneManager.GetActiveScene().name == "Scene Dashboard")
            {
                return CONTENT_LanguageCode.inst.DefaultLanguage;
            }
            return languageCode; 
        }
    }
    public bool IsVisible { get { return isVisible; } }

    public void Awake()
    {
        languageCode = External.DashboardGetLanguage();
    }
    
    public void Refresh()
    {
        languageCode = External.DashboardGetLanguage();
    }

    public void SetLanguage(string language)
    {
        languageCode = language;
        // Labels receive the LanguageCode property, so the dashboard-scene override applies to
        // them.
        foreach (SCR_LocalizedLabel x in FindObjectsOfType<SCR_LocalizedLabel>())
        {
            x.Set(isVisible, LanguageCode);
        }
    }

    public void SetVisiblity(bool visible)
    {
        isVisible = visible;
        foreach (SCR_LocalizedLabel x in FindObjectsOfType<SCR_LocalizedLabel>())
        {
            x.Set(isVisible, LanguageCode);
        }
    }

    /// <summary>
    /// Keeps, in input order, each code that matches some pair case-insensitively; duplicate inputs
    /// are kept, and the break stops one input from being added twice.
    /// </summary>
    public string[] FilterLangaugeCodes(string[] codes)
    {
        List<string> filtered = new List<string>();
        foreach(string code in codes)
        {
            foreach(LanguageAssetPair test in LanguageAssetPairs)
            {
                if(string.Compare(code, test.LanguageCode, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    filtered.Add(code);
                    break;
                }
            }
        }

        return filtered.ToArray();
    }

    private TextAsset GetTextAsset()
    {
        // Try to find translations
        foreach (LanguageAssetPair pair in LanguageAssetPairs)
        {
            // The match is case-insensitive with the invariant culture; when nothing matches, the
            // pair whose code is exactly "en" is used.
            if (string.Compare(pair.LanguageCode, LanguageCode, true, CultureInfo.InvariantCulture) == 0)
            {
                return pair.TextAsset;
            }
        }

        // No luck, return the english version
        return LanguageAssetPairs.FirstOrDefault(a => a.LanguageCode == "en").TextAsset;
    }

    public string Translate(string source, bool logErrors = true)
    {
        string translated = string.Empty;
        string[] words = source.Split('\n');
        bool foundTranslationTag = false;
        string s = string.Empty;
        // s is empty before the first line and "\n" afterwards, so "A\nB" becomes T(A) + "\n" +
        // T(B).
        foreach (string word in words)
        {
            bool foundWord = false;
            translated += s + TranslateWord(word, ref foundWord, logErrors);
            foundTranslationTag |= foundWord;
            s = "\n";
        }

        // If no line had a translation, the result is empty rather than the source text; lines
        // without a translation inside otherwise translated text keep their source wording.
        if (!foundTranslationTag)
        {
            translated = string.Empty;
        }

        // This uses the field languageCode, not the LanguageCode property, so the dashboard-scene
        // override does not reach this step.
        translated = DATA_Dashboard.ProcessTranslation(this.languageCode, translated);

        return translated;
    }

    private string TranslateWord(string source, ref bool foundTranslationTag, bool logErrors = true)
    {
        if (TBTranslationManager.hasTranslationFor(source, LanguageCode))
        {
            foundTranslationTag = true;
            return TBTranslationManager.translate(source, LanguageCode);
        }
        else
        {
            foundTranslationTag = false;
            return source;
        }
    }

    public static LocalizationManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Lazy creation: the prefab is loaded from Resources, instantiated, renamed and
                // protected from scene unloads, and its component is cached for later calls.
                GameObject prefab = Instantiate(Resources.Load(PrefabName)) as GameObject;
                instance = prefab.GetComponent<LocalizationManager>();
                prefab.name = PrefabName + " (Generated)";
                DontDestroyOnLoad(prefab);
            }
            return instance;
        }
    }
}
