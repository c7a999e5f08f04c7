/*
 * Each event lengthens or shortens a texture swap's delay by newDelay, with no lower bound. If
 * resetDelay is set, the delay read in Start is restored on disable.
 */
using UnityEngine;

public class CUSTOM_DeltaChangeTexSwapDelay : ActionEvent
{

    public ACTION_TextureSwapWithDelay texDelay;

    public bool increment;
    public bool resetDelay;

    float originalDelay;

    public float newDelay = 2f;

    void Start()
    {
        if (resetDelay)
        {
            originalDelay = texDelay.delay;
        }
    }

    public override void OnEvent()
    {
        if (increment)
        {
            texDelay.delay += newDelay;
        }
        else
        {
            texDelay.delay -= newDelay;
        }
    }


    void OnDisable()
    {
        if (resetDelay)
        {
            texDelay.delay = originalDelay;
        }
    }
}
