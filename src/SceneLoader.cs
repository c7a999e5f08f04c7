/*
 * Loads the scene named by the static NextScene as soon as this component starts. First it unloads
 * unused assets, forces a garbage collection and waits four fixed updates. Because NextScene is
 * static, a value set by SetNextScene outlives scene changes.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour {

	static string NextScene = string.Empty;
	AsyncOperation async;

	public void Start() {
		StartCoroutine(LoadSceneCoroutine());
	}

	public static void SetNextScene(string nextScene) {
		// An empty name is ignored and keeps the previous target.
		if (nextScene != string.Empty) NextScene = nextScene;
	}

	private IEnumerator LoadSceneCoroutine() {

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();

		async = Application.LoadLevelAsync(NextScene);

		while (!async.isDone) {
			yield return null;
		}

	}
}
