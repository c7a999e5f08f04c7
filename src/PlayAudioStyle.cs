/// <summary>
/// Names two choices, Ordered and Random; an unset field holds Ordered.
/// </summary>
public enum PlayAudioStyle
{
    Ordered,
    Random
}
