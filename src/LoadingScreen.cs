/*
 * Shows a home graphic while a level loads asynchronously. Setting isLoading starts the loading
 * coroutine only once, guarded by loadStarted. When the load completes, both flags are reset and
 * the graphics are hidden again.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	public string levelToLoad;
	public GameObject home;
	public GameObject[] sprites;

	public bool isLoading = false;

	float timeToLightSprite;

	bool loadStarted = false;

	void Awake () {
		// Hides the home renderer and every sprite renderer at startup, so nothing shows until
		// loading begins.
		HideLoadingScreen();
	}
	// Update is called once per frame
	void Update () {

		if(isLoading){
			if(!loadStarted){
				loadStarted = true;
				StartCoroutine(DisplayLoadingScreen(levelToLoad));
			}
			ShowRandomSprite();
		}
	}

	void ShowRandomSprite(){

	}

	void HideLoadingScreen(){

		home.GetComponent<Renderer>().enabled = false;

		for(int i=0;i<sprites.Length;i++){
			sprites[i].GetComponent<Renderer>().enabled = false;
		}

	}


	IEnumerator DisplayLoadingScreen(string level)
	{
    	home.GetComponent<Renderer>().enabled = true;
		AsyncOperation async = Application.LoadLevelAsync(level);

    	while(!async.isDone) {
      		yield return null;
    	}

		if(async.isDone){
			isLoading = false;
			loadStarted = false;
			HideLoadingScreen();
		}
	}
}
