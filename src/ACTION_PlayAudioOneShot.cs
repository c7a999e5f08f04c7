/*
 * On each event, plays AudioClip once at the main camera's position.
 */
using UnityEngine;

public class ACTION_PlayAudioOneShot : ActionEvent
{
    public AudioClip AudioClip;

    public override void OnEvent()
    {
        AudioSource.PlayClipAtPoint(AudioClip, Camera.main.transform.position);
    }
}
