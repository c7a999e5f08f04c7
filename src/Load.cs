/*
 * Hides the loading background, text and spinner until space is pressed, then shows them and loads
 * levelToLoad asynchronously in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Load : MonoBehaviour {

    public string levelToLoad;
    public GameObject background;
    public GameObject text;
    public LoadingScreen spinner;
    /// <summary>
    /// Stops further space presses from starting a second load.
    /// </summary>
    private bool isLoading;

    void Awake() {
        background.SetActive(false);
        text.SetActive(false);
        spinner.GetComponent<Renderer>().enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
	  if(!isLoading && Input.GetKeyDown("space")){
           isLoading = true;
           StartCoroutine(DisplayLoadingScreen(levelToLoad));
      }

	}
    IEnumerator DisplayLoadingScreen(string level){
        background.SetActive(true);
        text.SetActive(true);
        spinner.GetComponent<Renderer>().enabled = true;
        AsyncOperation async = Application.LoadLevelAsync(level);
    
        // Yields one frame at a time until loading finishes, so the loading screen stays up
        // meanwhile.
        while(!async.isDone){
            yield return null;
        }
    }
}
