/*
 * Shows or hides Target by the hour of the day/night cycle: each tick scales the cycle time t to
 * hours and tests it against a fixed window, 6 to 18 for Day and 18 to 6 for Night.
 */
using UnityEngine;

public enum VisibleTime
{
    Always,
    Day,
    Night
}

public class DayNight_Toggle : DayNightObject 
{
    public GameObject Target;
    public VisibleTime VisibleTime;

    public void Awake()
    {
        if (Target == null)
            Target = gameObject;
    }

    protected override void DayNightCycleTick(float lightAmount, float t)
    {
        t *= 24f;
        var onHour = 0;
        var offHour = 0;
        switch (VisibleTime)
        {
            case VisibleTime.Day:
                onHour = 6;
                offHour = 18;
                break;
            case VisibleTime.Night:
                onHour = 18;
                offHour = 6;
                break;
        }
        var isVisible = t < offHour && t >= onHour;
        // Night's window wraps past midnight, so it is visible after hour 18 or at hour 6 or
        // earlier; e.g. t = 0.1 gives 2.4 hours, which is visible.
        if (onHour > offHour)
        {
            isVisible = t > onHour || t <= offHour;
        }
        if (VisibleTime == VisibleTime.Always)
        {
            isVisible = true;
        }

        Target.SetActive(isVisible);
    }
}
