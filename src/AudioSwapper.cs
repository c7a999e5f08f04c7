/*
 * Switches between two AudioManagerLegacy groups on each tap of the attached TapGesture.
 */
using System;
using TouchScript.Gestures;
using UnityEngine;

public class AudioSwapper : MonoBehaviour
{
    public AudioManagerLegacy exteriorMG;
    public AudioManagerLegacy interiorMG;

    bool isInside = false;
    protected void OnEnable ()
    {
        GetComponent<TapGesture>().Tapped += tappedHandler;
    }

    protected void OnDisable()
    {
        GetComponent<TapGesture>().Tapped -= tappedHandler;
    }


    protected void tappedHandler(object sender, EventArgs e)
    {
        // isInside starts false, so the first tap switches to the interior set. Each manager is
        // disabled before the other is enabled.
        isInside = !isInside;
        if(isInside)
        {
            exteriorMG.DisableSounds();
            interiorMG.EnableSounds();
        }
        
        else
        {
            interiorMG.DisableSounds();
            exteriorMG.EnableSounds();
        }
        
    }
}
