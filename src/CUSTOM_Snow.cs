/*
 * Each frame, eases a sprite's alpha and optionally its scale toward visible values while the
 * shared weather state equals stateFadeIn. Otherwise it eases them toward invisible. Nothing
 * changes while CUSTOM_WeatherStates.Instance is null.
 */
using UnityEngine;

public class CUSTOM_Snow : MonoBehaviour {
	public WeatherStates stateFadeIn;
	public float TargetAlpha = 1.0f;
	
	public bool scaleUp;
	public float targetScale = 1.0f;
	
	public void Awake(){
		
	}

	public void Update(){
		//scale up when snow appears

		if(CUSTOM_WeatherStates.Instance != null){
			WeatherStates state = CUSTOM_WeatherStates.Instance.weather;
			if(state == stateFadeIn){
				
					// Lerping from the current color by a small fraction each frame gives an
					// ease-out. At 60 fps the factor is about 0.0033, so the remaining gap shrinks
					// about 0.33% per frame and never quite reaches TargetAlpha.
					var origColor = GetComponent<SpriteRenderer>().color;
					GetComponent<SpriteRenderer>().color = Color.Lerp(origColor, new Color(origColor.r, origColor.g, origColor.b, TargetAlpha),
					Time.deltaTime*0.2f);
				
				if(scaleUp){
					var origScale = transform.localScale;
					
					// Scale moves toward a uniform targetScale on all three axes at the same slow
					// rate.
					transform.localScale = Vector3.Lerp(origScale, new Vector3(targetScale, targetScale, targetScale), Time.deltaTime*0.2f);
				}
			}
			
			else if(state != stateFadeIn){
					var origColor = GetComponent<SpriteRenderer>().color;
					// Fading out uses a factor ten times larger (about 0.033 per frame at 60 fps),
					// so snow disappears much faster than it appears.
					GetComponent<SpriteRenderer>().color = Color.Lerp(origColor, new Color(origColor.r, origColor.g, origColor.b,0),
					Time.deltaTime*2.0f);
				
				if(scaleUp){
					var origScale = transform.localScale;
					
					// Scale shrinks toward zero at the same fast rate.
					transform.localScale = Vector3.Lerp(origScale, new Vector3(0,0,0), Time.deltaTime*2.0f);
				}
			}
			
		}
		//fade to none if not stateFadeIn

	}
}
