/*
 * A tap toggles the washer on or off, but only while the washer's door is closed, and swaps the
 * button sprite to match. Each tick the button falls back to off whenever the washer is not
 * washing, so a finished cycle resets it.
 */
using UnityEngine;

using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class WashingMachineButton : MonoBehaviour {

	public GameObject button;
	public WashingMachine washer;
	public bool isButtonOn;
	
	public Sprite offButton;
	public Sprite onButton;
	private SpriteRenderer sp; 

	void Start() {
		sp = this.GetComponent<Renderer>() as SpriteRenderer;
	}
	
	protected virtual void OnEnable()
	{
		GetComponent<TapGesture>().Tapped += buttonHandler;
	}

	protected virtual void OnDisable()
	{
		GetComponent<TapGesture>().Tapped -= buttonHandler;
	}

	protected void buttonHandler(object sender, System.EventArgs e)
	{
		if (!washer.door.isOpen) {
			isButtonOn = !isButtonOn;
			washer.StartWashing(isButtonOn);
			if (isButtonOn) {
				sp.sprite = onButton;
			}
			else {
				sp.sprite = offButton;
			}
		}
	}

	void FixedUpdate() {
		if (!washer.isWashing) {
			isButtonOn = false;
			sp.sprite = offButton;
		}
	}
}
