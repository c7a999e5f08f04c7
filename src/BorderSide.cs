/// <summary>
/// The four sides Left, Right, Bottom and Top, valued 0 to 3.
/// </summary>
public enum BorderSide
{
    Left,
    Right,
    Bottom,
    Top
}
