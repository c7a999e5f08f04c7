/*
 * On each event, starts a coroutine that waits a random waitMin to waitMax seconds. It then blends
 * the SpriteRenderer's colour toward white at TargetAlpha and, when scaleUp is set, the scale
 * toward targetScale, taking a random duration between speedMin and speedMax seconds. A matching
 * fade-out routine blends toward transparent white and zero scale in the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUSTOM_FadeOnTrigger : ActionEvent
{

    public bool scaleUp;
    public float waitMin = 30.0f;
    public float waitMax = 60.0f;
    public float speedMin = 0.3f;
    public float speedMax = 3.0f;
    public float TargetAlpha = 1.0f;
    public float targetScale = 1.0f;
    private bool finishedAnimation;
    private bool eventCalled;
    private bool startedFadeOut;


    public override void OnEvent()
    {
        // Each event starts its own coroutine, so repeated events run overlapping fades.
        this.StartCoroutine(FadeIn());
    }

    public void Update()
    {
    }

    private IEnumerator FadeIn()
    {
        // Start values are captured before the wait, so the blend begins from the sprite's state
        // when the event arrived.
        Color origColor = this.GetComponent<SpriteRenderer>().color;
        Vector3 origScale = this.transform.localScale;
        yield return new WaitForSeconds(Random.Range(waitMin, waitMax));
        float t = 0.0f;
        // speed is the fade duration: t grows by deltaTime/speed each frame, so a speed of 2
        // reaches t = 1 after about 2 seconds.
        float speed = Random.Range(speedMin, speedMax);

        while (t < 1.0f)
        {
            this.GetComponent<SpriteRenderer>().color = Color.Lerp(origColor, new Color(1.0f, 1.0f, 1.0f, TargetAlpha), t);
            if (this.scaleUp)
            {
                // Z scale stays at 1, so only the sprite's width and height change.
                this.transform.localScale = Vector3.Lerp(origScale, new Vector3(this.targetScale, this.targetScale, 1.0f), t);
            }
            t += Time.deltaTime / speed;
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator FadeOut()
    {
        Color origColor = this.GetComponent<SpriteRenderer>().color;
        Vector3 origScale = this.transform.localScale;
        yield return new WaitForSeconds(Random.Range(waitMin, waitMax));
        float t = 0.0f;
        float speed = Random.Range(speedMin, speedMax);

        while (t < 1.0f)
        {
            this.GetComponent<SpriteRenderer>().color = Color.Lerp(origColor, new Color(1.0f,1.0f,1.0f, 0.0f), t);
            if(this.scaleUp)
            {
                this.transform.localScale = Vector3.Lerp(origScale, new Vector3(0.0f,0.0f,1.0f), t);
            }
            t += Time.deltaTime / speed;
            yield return new WaitForEndOfFrame();
        }

        startedFadeOut = false;
    }


}
