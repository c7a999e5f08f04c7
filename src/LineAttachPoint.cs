/// <summary>
/// Where a line attaches: Top (0, the default) or Bottom (1).
/// </summary>
public enum LineAttachPoint
{
    Top,
    Bottom
}
