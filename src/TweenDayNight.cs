/*
 * Runs an endless coroutine that moves t back and forth between about 0.01 and 0.99. It blends
 * colours, light values and alpha from their day settings at 0 to their night settings at 1. At
 * each end it reverses, switches the renderer of day- or night-only objects and pauses for the
 * matching stand-still time.
 */
using UnityEngine;
using System.Collections;

public class TweenDayNight : MonoBehaviour {
	
	public bool isMaterial;
	public bool isSprite;
	public bool isLight;
	public bool isDayProperty;
	public bool isNightProperty;
	public bool isDayOn;
	public bool isNightOn;

	public Color dayColor;
	public Color nightColor;

	public float dayIntensity;
	public float nightIntensity;
	public float dayRange;
	public float nightRange;

	public bool dayToNight = true;

	public float dayDuration = 10f;
	public float nightDuration = 10f;

	public float dayStandStillTime = 10f;
	public float nightStandStillTime = 5f;
	
	void Start () {
		// The coroutine is started by name, so it can also be stopped by that name.
		StartCoroutine("TweenColor");	
	}

	IEnumerator TweenColor() {
		float t = .01f;

		while (true)
		{
			// Reaching the night end pulls t just back inside; e.g. 0.995 becomes 0.985, and the
			// next pass moves toward day.
			if (t > .99f) {
				dayToNight = !dayToNight;
				t = Mathf.Min(t, 1f) - .01f;

				if(isDayOn){
					GetComponent<Renderer>().enabled = false;
				}else if(isNightOn){
					GetComponent<Renderer>().enabled = true;
				}

				yield return new WaitForSeconds(nightStandStillTime);
			} else if(t < .01f) {
				dayToNight = !dayToNight;
				t = Mathf.Max(t, 0f) + .01f;

				if(isDayOn){
					GetComponent<Renderer>().enabled = true;
				}else if(isNightOn){
					GetComponent<Renderer>().enabled = false;
				}

				yield return new WaitForSeconds(dayStandStillTime);
			}else{

				float factor;

				if (dayToNight) {
					// One unit of t spans dayDuration seconds toward night or nightDuration
					// seconds toward day; at 10 s the trip from 0.01 to 0.99 takes about 9.8 s.
					factor = 1/dayDuration;
				} else {
					factor = 1 / nightDuration;
				}

				int tweenDirection = dayToNight? +1 : -1;

				float increment = tweenDirection * (Time.deltaTime * factor);

				t += increment;

				lerpChanges(t);

				yield return null;
			}
		}
	}

	void lerpChanges(float time){

		if(isSprite || isMaterial){
			GetComponent<Renderer>().material.color = Color.Lerp(dayColor, nightColor, time);
		}

		if(isLight){
			GetComponent<Light>().color = Color.Lerp(dayColor, nightColor, time);
			GetComponent<Light>().intensity = Mathf.Lerp(dayIntensity, nightIntensity, time);

			if(GetComponent<Light>().type == LightType.Spot || GetComponent<Light>().type == LightType.Point){
				GetComponent<Light>().range = Mathf.Lerp(dayRange, nightRange, time);
			}
		}

		// Alpha is written after the colour lerp, so it overrides the alpha set above; the day
		// flag takes priority over the night flag.
		if(isDayProperty){
			lerpAlpha(true, time);
		}else if(isNightProperty){
			lerpAlpha(false, time);
		}
	}

	void lerpAlpha(bool isDayProperty, float time){
		Color objColor = GetComponent<Renderer>().material.color;

		// Day-only objects fade from opaque at t 0 to clear at t 1, and night-only objects do the
		// reverse, keeping their current RGB.
		float dayAlpha = isDayProperty? 1f : 0f;//disable day property
		float nightAlpha = isDayProperty? 0f : 1f;//enable night property

		Color newDayColor = new Color(objColor.r, objColor.g, objColor.b, dayAlpha);
		Color newNightColor = new Color(objColor.r, objColor.g, objColor.b, nightAlpha);
		
		GetComponent<Renderer>().material.color = Color.Lerp(newDayColor, newNightColor, time);
	}
}
