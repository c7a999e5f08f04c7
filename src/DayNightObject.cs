/*
 * Base for objects that react to the day/night cycle. Start registers the object with the
 * PersistentData found in the scene. UpdateObject turns a cycle time into a sun phase and a
 * smoothed light amount, and passes both to the subclass through DayNightCycleTick.
 */
using UnityEngine;

public abstract class DayNightObject : MonoBehaviour
{
    private const float lerpSpeed = 0.1f;
    private float smoothLightAmount;

    protected abstract void DayNightCycleTick(float lightAmount, float t);

    public virtual void Start()
    {
        PersistentData persistentData = FindObjectOfType<PersistentData>();
        persistentData.AddDayNightObject(this);
    }

    public void UpdateObject(float t)
    {
        float suntTime = t;
        // A negative t is wrapped by adding one, so -0.25 becomes 0.75.
        if (suntTime < 0)
        {
            suntTime++;
        }
        suntTime *= PersistentData.TotalDuration;
        // Day maps to phase 0..0.5 and night to 0.5..1, whatever their real durations.
        if (suntTime < PersistentData.DayDuration)
        {
            suntTime /= PersistentData.DayDuration;
            suntTime /=2f;
        }
        else
        {
            suntTime = (suntTime - PersistentData.DayDuration)/PersistentData.NightDuration;
            suntTime = 0.5f+ suntTime/2f;
        }
        // After the quarter shift, the start of day has phase 0.25 and light 0.5, mid-day has
        // phase 0.5 and light 1 from 0.5 - cos(pi) / 2, and the start of night has phase 0.75 and
        // light 0.5.
        suntTime += 0.25f;
        suntTime %= 1;
        float lightAmount = suntTime;
        lightAmount = Mathf.Cos(lightAmount*Mathf.PI*2);
        lightAmount = 0.5f - lightAmount/2f;

        // Each call moves 10% of the way toward the target, starting from 0, so the light lags
        // behind sudden jumps in t.
        smoothLightAmount = Mathf.Lerp(smoothLightAmount, lightAmount, lerpSpeed);
        DayNightCycleTick(smoothLightAmount, suntTime);
    }
}
