// Stand-in for the Precise Locale plugin: fixed values, as on a device where the locale plugin is absent.
public static class PreciseLocale
{
    public static string GetLanguageID()
    {
        return "en_US";
    }

    public static string GetLanguage()
    {
        return "en";
    }

    public static string GetRegion()
    {
        return "US";
    }

    public static string GetCurrencyCode()
    {
        return "USD";
    }

    public static string GetCurrencySymbol()
    {
        return "$";
    }
}
