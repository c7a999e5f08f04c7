/*
 * On each event, finds the fade-out action on the object named "Snapshot Fade Out (Generated)" and
 * sets its Duration.
 */
using UnityEngine;

public class CUSTOM_SetFadeOutDuration : ActionEvent
{
    public float Duration;

    public override void OnEvent()
    {
        ACTION_FadeOut[] fadeOuts = FindObjectsOfType<ACTION_FadeOut>();
        ACTION_FadeOut fadeOut = fadeOuts.Find(x => x.gameObject.name == "Snapshot Fade Out (Generated)");
        fadeOut.Duration = Duration;
    }
}
