/*
 * Adds a saved day-night clock to the persistent data base. The clock advances each frame and
 * passes the cycle position to the registered day-night objects.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PersistentData : BasePersistentData {
    public const float DayDuration = 100;
    public const float NightDuration = 200;

    [HideInInspector]
    public float CurrentTimeOfDay;

    public static float TotalDuration {
        get {
            return DayDuration + NightDuration;
        }
    }
    protected bool IsDay {
        get {
            return CurrentTimeOfDay < DayDuration;
        }
    }
    protected bool IsNight {
        get {
            return !IsDay;
        }
    }

    List<DayNightObject> dayNightObjects = new List<DayNightObject>();
    internal void AddDayNightObject(DayNightObject o) {
        dayNightObjects.Add(o);
    }

    /// <summary>
    /// The cycle lasts 300, with day from 0 to 100, so a flip jumps to mid-night at 200 or to
    /// mid-day at 50.
    /// </summary>
    public void FlipDayNight() {
        if (IsDay) {
            CurrentTimeOfDay = NightDuration;
        } else {
            CurrentTimeOfDay = DayDuration / 2;
        }
    }
    public virtual void Update() {
        CurrentTimeOfDay += Time.smoothDeltaTime;
        CurrentTimeOfDay %= TotalDuration;
        // The clamp sets any negative remainder, such as one from a loaded value, to 0.
        CurrentTimeOfDay = Mathf.Clamp(CurrentTimeOfDay, 0, TotalDuration);

        // Destroyed objects compare equal to null, so they are dropped first. Each object left
        // gets a fraction from 0 to 1, for example 0.5 at time 150.
        dayNightObjects.RemoveAll(a => a == null);
        foreach (var obj in dayNightObjects) {
            obj.UpdateObject(CurrentTimeOfDay / TotalDuration);
        }
    }

    protected override void InternalSave() {
        SetFloat("timeOfDay", CurrentTimeOfDay);
        base.InternalSave();
    }
    protected override void InternalLoad() {
        GetFloat("timeOfDay", a => CurrentTimeOfDay = a);
        base.InternalLoad();
    }
}
