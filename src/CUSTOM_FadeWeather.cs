/*
 * Fades a weather sprite in when the shared weather equals stateFadeIn, and out when it doesn't.
 * Update polls the singleton every frame, and the two started flags let each fade begin once per
 * change. Fade-in waits a random time, then lerps toward white at TargetAlpha, optionally scaling
 * up and drifting upward. Fade-out lerps to transparent, optionally shrinking to zero, and
 * restores the start position.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(SpriteRenderer))]
public class CUSTOM_FadeWeather : MonoBehaviour {
		
	public float waitMin=0f;
	public float waitMax=6f;
	public float speedMin=0.1f;
	public float speedMax=0.5f;
	public float TargetAlpha=1;
	public bool scaleUp = false;
	public float targetScale=1f;
	public WeatherStates stateFadeIn;
	public bool moveUp;
	
	private Color origColor;
	private Vector3 origScale;
	private Vector3 origPosition;
	private bool startedFadeIn = false;
	private bool startedFadeOut = false;
	
	public void Awake()
	{
		origColor = GetComponent<SpriteRenderer>().color;
		origScale = transform.localScale;
		origPosition = transform.position;
	}
	
	public void Update()
	{	
		if(CUSTOM_WeatherStates.Instance!=null)
		{
			WeatherStates fadeState = CUSTOM_WeatherStates.Instance.weather;
			if(fadeState == this.stateFadeIn && !startedFadeIn)
			{
				startedFadeOut = true;
				StartCoroutine(FadeIn());
				startedFadeIn = true;
			}else if(fadeState != stateFadeIn && !startedFadeOut)
			{
				startedFadeOut = true;
				StartCoroutine(FadeOut());
			}
		}
	}
	
	
	IEnumerator FadeIn()
	{
		// WAIT FOR RANDOM TIME
		yield return new WaitForSeconds(Random.Range(waitMin,waitMax));
		float t = 0;
		float speed = Random.Range(speedMin,speedMax);
		while(t < 1)
		{
			GetComponent<SpriteRenderer>().color = Color.Lerp(origColor,new Color(1,1,1,TargetAlpha),t);
			if(scaleUp)
				transform.localScale = Vector3.Lerp(origScale,new Vector3(targetScale,targetScale,1),t);
			// y rises by t*0.01 each frame, so the drift speeds up as the fade goes on, and z is
			// forced to 0.
			if(moveUp)
				transform.position = new Vector3(transform.position.x, transform.position.y + t*0.01f,0);
			
			// speed is a duration in seconds: at 60 fps with speed 0.25, t grows about 0.067 a
			// frame and ends in about 0.25 s.
			t+=Time.deltaTime/speed;
			yield return new WaitForEndOfFrame();
		}
		// Clearing this only when the fade-in ends lets the next state change start a fade-out.
		startedFadeOut = false;
	}
	
	IEnumerator FadeOut()
	{
		startedFadeOut = true;
		Color curColor = GetComponent<SpriteRenderer>().color;
		Vector3 curScale = transform.localScale;
		
		float t = 0;
		float speed = Random.Range(speedMin,speedMax);
		while(t < 1)
		{
			GetComponent<SpriteRenderer>().color = Color.Lerp(curColor,new Color(1,1,1,0),t);
			if(scaleUp)
				transform.localScale = Vector3.Lerp(curScale,new Vector3(0,0,1),t);
			
			t+=Time.deltaTime/speed;
			yield return new WaitForEndOfFrame();
		}
		startedFadeIn = false;
		if(moveUp)
			transform.position = origPosition;
	}
}
