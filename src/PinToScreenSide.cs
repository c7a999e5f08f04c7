/// <summary>
/// Names two sides, Left and Right; an unset field holds Left.
/// </summary>
public enum PinToScreenSide
{
    Left,
    Right
}
