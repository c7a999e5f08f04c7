/*
 * Tracks fixed-update timing. Tick must be called on every fixed step; DidSkip compares the
 * current fixedTime with the last Tick, and Total counts steps since the first Tick.
 */
using UnityEngine;

public class FixedUpdateObserve
{
    private float previousFixedTime;
    private float initialFixedTime;

    public bool DidSkip()
    {
        // Zero doubles as "not yet ticked"; a Tick made at fixedTime exactly 0 leaves both fields
        // looking unset.
        if (previousFixedTime == 0f)
        {
            return false;
        }

        // Allows half a step of slack: at a 0.02 s step, any gap over 0.03 s counts as a skip.
        return Time.fixedTime - previousFixedTime > Time.fixedDeltaTime * 1.5f;
    }

    public int Total()
    {
        if (initialFixedTime == 0f)
        {
            return 0;
        }

        // Adding 0.5 before flooring rounds to the nearest step: 0.098 s elapsed at 0.02 s per
        // step gives 4.9, so the result is 5.
        return Mathf.FloorToInt(((Time.fixedTime - initialFixedTime) / Time.fixedDeltaTime) + 0.5f);
    }

    public void Tick()
    {
        previousFixedTime = Time.fixedTime;

        if (initialFixedTime == 0f)
        {
            initialFixedTime = previousFixedTime;
        }
    }
}
