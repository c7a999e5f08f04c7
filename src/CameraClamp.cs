/// <summary>
/// Two clamp modes: NeverShowPastMinimum (0, the default) and NeverShowPastMaximum (1).
/// </summary>
public enum CameraClamp
{
    NeverShowPastMinimum,
    NeverShowPastMaximum
}
