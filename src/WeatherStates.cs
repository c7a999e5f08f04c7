/// <summary>
/// Names two lowercase weather values; an unset field holds sun.
/// </summary>
public enum WeatherStates
{
    sun,
    snow
}
