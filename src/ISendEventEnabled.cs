/// <summary>
/// Reports through SendEventEnabled whether sending events is currently allowed.
/// </summary>
public interface ISendEventEnabled
{
    bool SendEventEnabled();
}
