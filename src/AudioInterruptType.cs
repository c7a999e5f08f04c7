/// <summary>
/// Two choices, IgnoreIfPlaying (0, the default) and PlayOnceFinished (1).
/// </summary>
public enum AudioInterruptType
{
    IgnoreIfPlaying,
    PlayOnceFinished
}
