// When a label is shown: all the time, or only while labels are switched on. It follows from the
// label's Type, as in SCR_LocalizedLabel: titles are always shown, game labels with the toggle.
public partial class LocalizedLabel
{
    public enum DisplayType
    {
        AllTime,
        Toggled
    }

    public DisplayType Display
    {
        get { return Type == LabelType.GameLabel ? DisplayType.Toggled : DisplayType.AllTime; }
    }
}
