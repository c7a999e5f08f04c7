/*
 * Applies a time-of-day preset, chosen by index, to the parts of this object that its flags
 * select: sprite colour, light values, mesh material, camera background and day- or night-only
 * activation. The colors, lightIntensity, lightRange and materials arrays need an entry at every
 * index passed in.
 */
using UnityEngine;

public class TimeOfDayLIstener : MonoBehaviour {

	public bool isDataObject;
	public bool turnOnOff;
	public bool swapMaterial;
	public bool changeColor;
	public bool swapOverlay;
	public bool dayProperty;
	public bool nightProperty;
	public bool isLight;
	public bool isSprite;
	public bool isMesh;
	public bool isCamera;

	public Color[] colors;
	public float[] lightIntensity;
	public float[] lightRange;
	public Material[] materials;

	SpriteRenderer spRenderer;

	void Awake() {
		if(isSprite){
			spRenderer =  GetComponent<SpriteRenderer>();

			if(spRenderer == null){
				Debug.LogError(" cannot find sprite renderer ");
			}
		}
	}

	public void ChangeTime (int timeIndex) {
		if(isSprite && changeColor && GetComponent<Renderer>() != null){
			// The colour is written through the SpriteRenderer cached in Awake, not the Renderer
			// checked here.
			spRenderer.color = colors[timeIndex];
		}

		if(isLight && GetComponent<Light>() != null){
			GetComponent<Light>().color = colors[timeIndex];
			GetComponent<Light>().intensity = lightIntensity[timeIndex];

			if(GetComponent<Light>().type == LightType.Spot || GetComponent<Light>().type == LightType.Point){
				GetComponent<Light>().range = lightRange[timeIndex];
			}
		}

		if(isMesh && swapMaterial && GetComponent<Renderer>() != null){
			GetComponent<Renderer>().material = materials[timeIndex];
		}

		// Index 0 counts as day; every other index counts as night.
		bool isDay = (timeIndex == 0);

		if(dayProperty){
			gameObject.SetActive(isDay);
		}

		// If both the day and night flags are set, this later call decides the result.
		if(nightProperty){
			gameObject.SetActive(!isDay);
		}

		if(isCamera && GetComponent<Camera>() != null){
			GetComponent<Camera>().backgroundColor = colors[timeIndex];
		}
	}

	public void updateWithDataOnOff(bool isOn){
		if(isDataObject && turnOnOff){

			if(isSprite && GetComponent<Renderer>() != null){
				GetComponent<Renderer>().enabled = isOn;
			}

			if(isLight){
				GetComponent<Light>().enabled = isOn;
			}
		}
	}
}
