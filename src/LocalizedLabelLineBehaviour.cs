/// <summary>
/// Label line setting: None (0, the default), Top (1) or Bottom (2).
/// </summary>
public enum LocalizedLabelLineBehaviour
{
    None,
    Top,
    Bottom
}
