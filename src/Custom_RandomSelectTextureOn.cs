/*
 * At night, switches on one random sprite every half to full DelayRange seconds, and lit sprites
 * stay on. By day, all sprites are hidden and the timer is reset to zero, so the first light at
 * night waits a full delay.
 */
using UnityEngine;

using GlobalsExtensions;


public class  Custom_RandomSelectTextureOn  : MonoBehaviour
{
	
	public SpriteRenderer[] textures;
	public int DelayRange;
	public bool isNight = false;
	private float checkLightRandom;

	public void Update ()
	{
		if (isNight) {
			if (checkLightRandom == 0){ 
				checkLightRandom = Time.time + Random.Range (DelayRange * 0.5f, DelayRange);
			}
		
			if (checkLightRandom < Time.time) {
				checkLightRandom = Time.time + Random.Range (DelayRange * 0.5f, DelayRange);
				SpriteRenderer texture = textures.RandomlySelectValue();
				texture.enabled = true;
			}
		} else if (!isNight) {
			foreach(SpriteRenderer texture in textures)
			{
				texture.enabled = false;
				checkLightRandom = 0;
			}
		}
	}
}
