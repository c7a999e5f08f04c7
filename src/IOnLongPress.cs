/// <summary>
/// Receives OnLongPress, with no arguments, when its object is held down long enough.
/// </summary>
public interface IOnLongPress
{
    void OnLongPress();
}
