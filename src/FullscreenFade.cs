/*
 * Draws a full-screen loading texture whose opacity follows a progress value. Each frame the value
 * moves by Direction over TotalTime seconds; once it leaves 0 to 1, Finished is raised a single
 * time, or the object is destroyed when no handler is set.
 */
using UnityEngine;
using System;

public class FullscreenFade : MonoBehaviour 
{
	public float TotalTime = 0.4f;
	public float Direction = 1f;
	public Texture Fullscreen;
	private float current;
	private bool hasFinished = false;
	internal Action Finished;

	private static string FadeOutTexture = "Texture_LoadingScreen";

	public void Awake()
	{
		// Load the texture manually from Resources
		Fullscreen = Resources.Load<Texture>(FadeOutTexture);
	}

	public void Initialize(float start, float direction)
	{
		current = start;
		Direction = direction;
	}
	
	// Update is called once per frame
	void Update () 
	{
		current += Time.deltaTime / TotalTime * Direction;
		if(current > 1f || current < 0f)
		{
			if( ! hasFinished)
			{
				hasFinished = true;
				if(Finished != null)
				{
					Finished();
				}
				else
				{
					Destroy(gameObject);
				}
			}
		}
	}

	public void OnGUI()
	{
		float alpha = current;
		// Alpha is squared, so the fade eases in; at 0.5 progress the texture is 25% opaque.
		GUI.color = new Color(1f, 1f, 1f, alpha * alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Fullscreen);
		GUI.color = new Color(1f, 1f, 1f, 1f);
	}
}
