/// <summary>
/// Device family: iPad (0, the default) or iPhone (1).
/// </summary>
public enum IOSType
{
    iPad,
    iPhone
}
