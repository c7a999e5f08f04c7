// HolidayLight picks and cycles only the first three.
public enum HolidayLightPattern
{
    ChaseSingle,
    ChaseMultiple,
    Twinkle,
    AllOn
}
