/// <summary>
/// Pivot choices: Left (0, the default), Right (1) or Bottom (2).
/// </summary>
public enum DoorPivotType
{
    Left,
    Right,
    Bottom
}
