/*
 * A tap toggles zoom on the puzzle pieces. Each FixedUpdate moves their scale halfway toward
 * scaleTo with the tray shown, or toward the original scale with the tray hidden.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class Puzzle : MonoBehaviour {

	bool zoomIn;
	/// <summary>
	/// Keeps FixedUpdate from touching the scale before the first tap.
	/// </summary>
	bool initalized;
	
	public GameObject puzzlePieces;
	public Vector3 movePuzzleto;
	public Vector3 originalScale;
	public Vector3 scaleTo;
	
	public GameObject tray;
	
	// initialize scale
	void Awake()
	{
		// Overwrites any value set in the inspector with the scene's scale.
		originalScale = puzzlePieces.transform.localScale;
		
		tray.GetComponent<Renderer>().enabled = false;
	}
	
	void FixedUpdate () {
		if(initalized)
		{
			if(zoomIn)
			{
				// A factor of 0.5 halves the remaining gap each step. From 1 toward 2 the scale
				// goes 1.5, 1.75, 1.875, so it closes in quickly.
				puzzlePieces.transform.localScale = Vector3.Lerp( puzzlePieces.transform.localScale, scaleTo,.5f);
				tray.GetComponent<Renderer>().enabled = true;
			}else{
				puzzlePieces.transform.localScale =  Vector3.Lerp( puzzlePieces.transform.localScale, originalScale,.5f);
				tray.GetComponent<Renderer>().enabled = false;
			}
		}
	}

	void OnEnable() {

		GetComponent<TapGesture>().Tapped += PuzzleZoom;
	}
	
	void OnDisable() {
		GetComponent<TapGesture>().Tapped -= PuzzleZoom;
	}
	
	void PuzzleZoom(object sender, System.EventArgs e){
		zoomIn = !zoomIn;
		initalized = true;
	}
}
