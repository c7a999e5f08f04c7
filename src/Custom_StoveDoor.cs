/*
 * When the door animation finishes, activates fireTriggerToEnable if the door ended open and
 * deactivates it if closed. Any other state leaves it unchanged.
 */
using UnityEngine;

public class Custom_StoveDoor : ANIM_OpenDoor
{
    public GameObject fireTriggerToEnable;

    protected override void OnAnimationFinish()
    {
        //turning on the flame trigger for propane
        if(State == AnimationState.Open)
        {
            fireTriggerToEnable.SetActive (true);
        }
        else if(State == AnimationState.Closed)
        {
            fireTriggerToEnable.SetActive (false);
        }
    }
}
