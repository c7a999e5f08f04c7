// Only sun is referenced by the scripts.
public enum WeatherStates
{
    sun
}
