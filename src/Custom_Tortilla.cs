/*
 * When the event fires, cooks in two timed stages. After a random wait between minTimeCook and
 * maxTimeCook seconds, it shows cookedSprite and starts the steam. timeBurnt seconds after that,
 * it shows burntSprite and replaces the steam with smoke. With the default values, burning comes
 * 15 to 19 seconds after the event, and each event starts its own chain.
 */
using System;
using UnityEngine;
using System.Collections;

public class Custom_Tortilla : ActionEvent
{
    public Sprite cookedSprite;
    public Sprite burntSprite;

    public ParticleSystem steam;
    public ParticleSystem smoke;

    public float minTimeCook = 5f;
    public float maxTimeCook = 9f;
    public float timeBurnt = 10f;


    public override void OnEvent()
    {
        StartCoroutine(tortillaCook());
    }

    private IEnumerator tortillaCook()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(minTimeCook, maxTimeCook));
        gameObject.GetComponent<SpriteRenderer>().sprite = cookedSprite;
        //enable steam
        steam.Play();
        StartCoroutine(tortillaBurn());
    }

    private IEnumerator tortillaBurn()
    {
        yield return new WaitForSeconds(timeBurnt);
        gameObject.GetComponent<SpriteRenderer>().sprite = burntSprite;
        //disable steam
        steam.Stop();
        //enable smoke
        smoke.Play();
    }
}
