/// <summary>
/// Receives OnWillDestroy, with no arguments, before its object is destroyed.
/// </summary>
public interface IOnWillDestroy
{
    void OnWillDestroy();
}
