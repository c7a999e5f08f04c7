using Daltevio;

public static class SysFontTextExtensions
{
    /// <summary>
    /// Puts the text into the given language. Its key is the Text of a CONTENT_UILabel on the same
    /// object (which then shows a translated text), else the text itself. When the key is known in
    /// that language, the text becomes its translation, processed for that language as
    /// LocalizationManager.Translate does (and upper-cased where the UI label asks it); any other
    /// text is left as it is.
    /// </summary>
    public static void SetLanguage(this SysFontText self, string language)
    {
        CONTENT_UILabel label = self.GetComponent<CONTENT_UILabel>();
        if ((label != null && !label.translate) || string.IsNullOrEmpty(language))
        {
            return;
        }

        string key = label != null ? label.Text : self.Text;
        if (!string.IsNullOrEmpty(key) && TBTranslationManager.hasTranslationFor(key, language))
        {
            string translated = DATA_Dashboard.ProcessTranslation(language, TBTranslationManager.translate(key, language));
            self.Text = label != null && label.toUpper ? translated.ToUpperInvariant() : translated;
        }
    }
}
