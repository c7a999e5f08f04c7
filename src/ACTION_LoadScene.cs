/*
 * Starts a scene change. After one frame and two physics steps it stores the next scene and logs
 * analytics and state events. It then fades the screen and loads the transition scene once the
 * fade finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Fades out, logs the scene change and loads the transition scene, which then loads the target scene.
public class ACTION_LoadScene : ActionEvent
{
	static string transitionSceneName = "HomesLoadingScene";
	static string defaultSceneName = "IntroScene";

	public string SceneName = string.Empty;
	public float Delay = 0.14f;

	public override void OnEvent()
	{
		// An empty name falls back to the default scene. The field itself is overwritten, so later
		// triggers reuse that default.
		if( SceneName == string.Empty ){
			SceneName = defaultSceneName;
		}

		StartCoroutine( LoadScene() );
	}

	IEnumerator LoadScene()
	{
		yield return null;
		
		System.GC.Collect();

		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();

		SceneLoader.SetNextScene( SceneName );
		
		// The entry method comes from this object's name: a name containing "Minus" gives Minus,
		// one containing "MainMenu" gives MainMenu, and any other name gives Other.
		string methodToEnter = gameObject.name.Contains("Minus") ? "Minus" : gameObject.name.Contains("MainMenu") ? "MainMenu" : "Other";
		var p = new Dictionary<string, object>
		{
			{ "Method", methodToEnter },
		};
		Amplitude.Instance.logEvent ("Enter " + SceneName, p);
		// Spaces become underscores for the state event, so "Level One" becomes "Level_One".
		BrareNexController.stateChangeEvent(SceneName.Replace(" ","_"));

		var fade = gameObject.AddComponent<FullscreenFade>();
		fade.TotalTime = Delay;
		// The load is deferred to the fade's Finished callback, so it runs only after the fade
		// reports completion.
		fade.Finished = delegate {
			Application.LoadLevel( transitionSceneName );
		};
	}
}
