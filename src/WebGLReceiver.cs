/*
 * Loads, by name, the scene passed to SetCurrentScene, printing the name first.
 */
using UnityEngine;

/// <summary>
/// Communication script for the level selection menu.
/// Level is determined through a js function on window.
/// Structure: http../index.html/..../.../?level=LEVELNAME
/// </summary>
public class WebGLReceiver : MonoBehaviour {

	public void SetCurrentScene(string sceneName) {
		print("Set Current Scene to " + sceneName);
		// Loads non-additively, so the current scene is replaced.
		Application.LoadLevel(sceneName);
	}

	public static void CreateInstance()
	{

	}

}
