/// <summary>
/// Receives OnDown, with no arguments, when the pointer presses its object.
/// </summary>
public interface IOnDown
{
    void OnDown();
}
