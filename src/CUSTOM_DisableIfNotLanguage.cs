/*
 * Deactivates the target in Awake unless the current localization language code equals the
 * required one, which defaults to "en".
 */
using UnityEngine;

public class CUSTOM_DisableIfNotLanguage : MonoBehaviour 
{
    public GameObject Target;
    public string RequiredLangauge = "en";

    public void Awake()
    {
        if (LocalizationManager.Instance.LanguageCode != RequiredLangauge)
        {
            Target.SetActive(false);
        }
    }
}
