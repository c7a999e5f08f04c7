using Daltevio;

public static class SysFontTextExtensions
{
    /// <summary>
    /// Puts the text into the given language: when the text it holds is a translation key known
    /// for that language, it is replaced by the translation, processed for that language as
    /// LocalizationManager.Translate does. Any other text is left as it is.
    /// </summary>
    public static void SetLanguage(this SysFontText self, string language)
    {
        if (string.IsNullOrEmpty(self.Text) || string.IsNullOrEmpty(language))
        {
            return;
        }

        if (TBTranslationManager.hasTranslationFor(self.Text, language))
        {
            string translated = TBTranslationManager.translate(self.Text, language);
            self.Text = DATA_Dashboard.ProcessTranslation(language, translated);
        }
    }
}
