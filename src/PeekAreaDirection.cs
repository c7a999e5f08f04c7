/// <summary>
/// Four peek directions, Up to Right (0 to 3), with no None value.
/// </summary>
public enum PeekAreaDirection
{
    Up,
    Down,
    Left,
    Right
}
