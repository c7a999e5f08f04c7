/// <summary>
/// Label kinds; LocalizedLabel.Display shows GameLabel only while toggled on, and the others
/// always.
/// </summary>
public enum LabelType
{
    GameLabel,
    LevelTitle,
    MenuTitle
}
