/*
 * Runs a mist cycle on awake and on each event. It hides the sprite, waits 1–2 s, fades in over
 * about 3 s and holds 2–5 s. It then fades out over 8–12 s while rising, and snaps back to its
 * start position.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SpriteRenderer))]
public class CUSTOM_Mist : ActionEvent {
	
	public Vector3 InitialPosition;
	public Vector3 InitialScale;
	Color InitialColor;
	
	public void Awake()
	{
		InitialPosition = transform.position;
		InitialScale = transform.localScale;
		InitialColor = GetComponent<SpriteRenderer>().color;
		
		StartCoroutine(FadeOut());
	}
	
	public override void OnEvent ()
	{
		StopAllCoroutines();
		transform.position = InitialPosition;
		StartCoroutine(FadeOut());
	}

	public void Update()
	{
	}
	
	IEnumerator FadeOut()
	{
		float t=0;
		GetComponent<SpriteRenderer>().color = Color.clear;
		// The integer overload excludes the top, so this waits 1 or 2 seconds.
		yield return new WaitForSeconds(Random.Range(1,3));
		t = 0;
		while(t < 1)
		{
			GetComponent<SpriteRenderer>().color = Color.Lerp(InitialColor,new Color(1,1,1,0),1-t);
			t+=Time.deltaTime/3f;
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(2);
		
		yield return new WaitForSeconds(Random.Range(0,4));
				
		float fadeOutSpeed = Random.Range(8f,12f);
		t = 0;
		while(t < 1)
		{
			GetComponent<SpriteRenderer>().color = Color.Lerp(InitialColor,new Color(1,1,1,0),t);
			t+=Time.deltaTime/fadeOutSpeed;
			transform.position = new Vector3(transform.position.x, transform.position.y + t*0.02f,0);
			yield return new WaitForEndOfFrame();
		}
		transform.position = InitialPosition;
	}
}
