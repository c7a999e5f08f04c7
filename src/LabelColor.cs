/// <summary>
/// Label text colour: Black (0, the default) or White (1).
/// </summary>
public enum LabelColor
{
    Black,
    White
}
