/// <summary>
/// Something that another object can switch on by calling ExternalActivate, with no arguments.
/// </summary>
public interface IExternalActivatable
{
    void ExternalActivate();
}
