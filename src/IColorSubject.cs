/// <summary>
/// Holds IColorObserver objects: RegisterColorObject adds one, and RemoveColorObjects takes one
/// off.
/// </summary>
public interface IColorSubject
{
    void RegisterColorObject(IColorObserver observer);
    void RemoveColorObjects(IColorObserver observer);
}
