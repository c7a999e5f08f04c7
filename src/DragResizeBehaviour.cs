/// <summary>
/// Three settings: Auto (0, the default), On (1) and Off (2).
/// </summary>
public enum DragResizeBehaviour
{
    Auto,
    On,
    Off
}
