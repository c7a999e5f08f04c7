/*
 * Crossfades a sprite from its own texture to NightTexture through a material whose name must
 * contain FadeTextureUnlit; Start logs an error if it doesn't and sets _EndTex.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(SpriteRenderer))]
public class DayNight_TweenTexture : DayNightObject 
{
	[Header("Set the day texture directly on the Sprite Renderer")]
	public Texture2D NightTexture;

    public override void Start()
    {
		base.Start();

		if( ! GetComponent<SpriteRenderer>().material.name.Contains("FadeTextureUnlit"))
		{
			Framework.LogError("DayNight_TweenTexture requires the material the Sprite Renderer is using to be FadeTextureUnlit", this);
		}

        GetComponent<SpriteRenderer>().material.SetTexture("_EndTex", NightTexture);
    }

    protected override void DayNightCycleTick(float lightAmount, float t)
    {
		// This inversion and the one on the next line cancel, so _Fade equals the incoming light
		// amount.
		lightAmount = 1 - lightAmount;
		GetComponent<SpriteRenderer>().material.SetFloat("_Fade", 1f - lightAmount);
    }
}
