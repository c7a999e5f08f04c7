/*
 * After a random wait, fades the sprite's alpha from its starting value to targetAlpha at a random
 * speed.
 */
using UnityEngine;
using System.Collections;

public class CUSTOM_FadeOnAwake : MonoBehaviour {
	
	public float waitMin = 30;
	public float waitMax = 60;
	public float speedMin = 0.3f;
	public float speedMax = 3.0f;
	public float targetAlpha = 1.0f;
	
	

	public void Awake(){
		StartCoroutine(FadeInSnow());
	}
	
	private IEnumerator FadeInSnow(){
		// The starting color is captured before the wait and is used as the fixed lerp origin.
		var origColor = GetComponent<SpriteRenderer>().color;
		yield return new WaitForSeconds(Random.Range(waitMin,waitMax)); 
 
		float t = 0.0f;
		// speed is the fade's length in seconds: with speed 2, t grows by deltaTime/2 per frame
		// and reaches 1 after about 2 seconds.
		float speed = Random.Range(speedMin, speedMax);
		while(t < 1.0f){
			GetComponent<SpriteRenderer>().color = 
			Color.Lerp(origColor, new Color(origColor.r,origColor.g,origColor.b,targetAlpha), t);
                t += Time.deltaTime / speed;
            yield return new WaitForEndOfFrame();
        }
	}
}
