// How long an object has stayed in an area, and whether the area has already fired for it.
public class DurationData
{
    public float Duration;
    public bool Triggered;
}
