/*
 * Adds a FullscreenFade that destroys this object when it finishes. Start waits for one fixed
 * update and two frame ends, then re-initializes the fade with -1.
 */
using System.Collections;
using UnityEngine;

public class LevelFadeIn : MonoBehaviour {
	
	private FullscreenFade fade;
	
	public void Awake()
	{
		fade = gameObject.AddComponent<FullscreenFade> ();
		fade.Initialize (1f, 0f);
		fade.Finished = () => { Destroy(gameObject); };
	}

	public IEnumerator Start()
	{
		yield return new WaitForFixedUpdate();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		fade.Initialize (1f, -1f);
	}
}
