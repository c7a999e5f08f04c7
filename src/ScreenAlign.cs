// Only Left is referenced by the scripts.
public enum ScreenAlign
{
    Left
}
