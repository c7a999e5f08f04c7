/// <summary>
/// An action run by a single OnEvent call, with no arguments and no result.
/// </summary>
public interface IAction
{
    void OnEvent();
}
