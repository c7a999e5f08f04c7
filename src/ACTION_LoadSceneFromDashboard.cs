/*
 * Loads a scene additively after a staged wait, once per component, destroying listed objects
 * first. OnEvent starts a coroutine that waits through fixed-update steps and two timed pauses.
 * Then the hasFired flag lets only the first coroutine that finishes do the destroy and load.
 */
using System.Collections;
using UnityEngine;

public class ACTION_LoadSceneFromDashboard : ActionEvent
{
	public string SceneName;
	public GameObject[] ToDestroy;

	private bool hasFired;

    public override void OnEvent()
	{
		StartCoroutine(LoadSceneDelay());
	}

	private IEnumerator LoadSceneDelay()
	{
		// The pauses add up to at least 0.8 seconds (0.5 + 0.3) plus six physics steps before
		// anything is destroyed or loaded.
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();

		yield return new WaitForSeconds(0.5f);

		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();

		yield return new WaitForSeconds(0.3f);

		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();

		// Repeated events each start their own coroutine, but only the first one to reach here
		// acts.
		if (!hasFired)
		{
			hasFired = true;
			// Destroys from the last array entry back to the first, removing each object at once
			// rather than at the end of the frame.
			for (int i = ToDestroy.Length - 1; i >= 0; i--)
			{
			    
					DestroyImmediate(ToDestroy[i]);
					
			}
			Application.LoadLevelAdditive(SceneName);
		}
	}
}
