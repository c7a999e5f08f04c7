/// <summary>
/// Receives OnRelease, with no arguments, when the pointer lets go of its object.
/// </summary>
public interface IOnRelease
{
    void OnRelease();
}
