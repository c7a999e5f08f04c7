/*
 * Action event that starts a looping sound if it is not playing and sets its fade level to full.
 * Update then lowers that level to zero over FadeOutDuration seconds. The audible volume eases 10%
 * per frame toward that level, so each event swells the loop and lets it fade away again.
 */
using UnityEngine;

public class CUSTOM_FadeUpLoopVolume : ActionEvent
{
    public AudioSource LoopAudio;
    public float FadeOutDuration = 3f;
    private float current;
    private float lerpedCurrent;

    public override void OnEvent()
    {
        if (!LoopAudio.isPlaying) LoopAudio.Play();
        current = 1f;
    }

    public void Update()
    {
        lerpedCurrent = Mathf.Lerp(lerpedCurrent, current, 0.1f);
        current -= Time.smoothDeltaTime / FadeOutDuration;
        current = Mathf.Clamp01(current);
        lerpedCurrent = Mathf.Clamp01(lerpedCurrent);
        LoopAudio.volume = lerpedCurrent;
    }
}
