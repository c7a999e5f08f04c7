/*
 * Switches a cup between empty and full sprites. FillWater, which WaterPitcherPour calls, shows
 * the full sprite and sets the flag. A tap then shows the empty sprite if the cup has been filled.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class Cups : MonoBehaviour {

	public WaterPitcher pitcher; //the water jug
	public Sprite[] cupSprites;
	public AudioClip myClip;
	public SpriteRenderer cupRenderer;
	private bool isFull;

	/// <summary>
	/// The enum values double as indices into cupSprites: Empty is 0 and Full is 1.
	/// </summary>
	enum CupState{Empty, Full};

	void OnEnable() {
		GetComponent<TapGesture> ().Tapped += releasedHandler;		
	}

	void OnDisable() {
		GetComponent<TapGesture> ().Tapped -= releasedHandler;		
	}

	protected virtual void releasedHandler(object sender, System.EventArgs e)
	{ 
		SipWater ();
	}

	void SipWater() {
		if (isFull) {
			cupRenderer.sprite = cupSprites [(int)CupState.Empty];
		}
	}


	public void FillWater() {
		cupRenderer.sprite = cupSprites [(int)CupState.Full];
		isFull = true;
	}
}
