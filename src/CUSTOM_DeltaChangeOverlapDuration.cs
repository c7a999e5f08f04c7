/*
 * Each event raises or lowers the Duration of a linked overlap-duration trigger by newDelay. If
 * resetDelay is set, the Duration read in Start is restored on disable.
 */
using UnityEngine;

public class CUSTOM_DeltaChangeOverlapDuration : ActionEvent
{
    public TRIGGER_ResetOverlapDuration texDelay;

    public float minDelay;
    public bool increment;
    public bool resetDelay;

    float originalDelay;

    public float newDelay = 2f;

    void Start()
    {
        if (resetDelay)
        {
            originalDelay = texDelay.Duration;
        }
    }

    public override void OnEvent()
    {
        if (increment)
        {
            texDelay.Duration += newDelay;
        }
        else
        {
            // It lowers only while Duration exceeds minDelay, so it can go below it: 3 with
            // minDelay 2 and newDelay 2 becomes 1.
            if (texDelay.Duration > minDelay)
            {
                texDelay.Duration -= newDelay;
            }
        }
    }


    void OnDisable()
    {
        if (resetDelay)
        {
            texDelay.Duration = originalDelay;
        }
    }
}
