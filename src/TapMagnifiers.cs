using UnityEngine;
using TouchScript.Gestures;

public class TapMagnifiers : TapTextureSwapper {

	bool _isPressed = false;
	public TapMagnifiers otherMagnifier;
	public SpriteRenderer background;
	public SwapSpritesForDevices[] deviceSprites;
	
	protected override void Start() {
		if(deviceSprites.Length != 0) {
			spriteRenderer.sprite = deviceSprites[0].GetFinalSprite();
			tapSprites = new Sprite[deviceSprites.Length];
			int i = 0;
			foreach(SwapSpritesForDevices images in deviceSprites) {
				tapSprites[i++] = images.GetFinalSprite();
			}
		}
	}

	/// <summary>
	/// This changes the magnifier buttons and analyzes the touches of the button in order to know if a region of the map is being magnified.
	/// </summary>	
	/// <param name="sender">Sender.</param>
	/// <param name="e">Event arguments.</param>
	protected override void tappedHandler (object sender, System.EventArgs e)
	{
		tapNumber++;
		//If it is greater than size of sprite arr, then it is zero.
		if(tapNumber >= tapSprites.Length) {
			tapNumber = 0;
			background.enabled = false;
			spriteRenderer.sprite = tapSprites[tapNumber];
			_isPressed = false;
		}
		// Sprite should turn red.
		else if(tapNumber > 0 && tapNumber < tapSprites.Length) {
			_isPressed = true;
			spriteRenderer.sprite = tapSprites[tapNumber];
			background.transform.position = transform.position;
			//If the other magnifier is on already and you press another magnifier, then the first one turns off.
			if(otherMagnifier._isPressed) {
				otherMagnifier.Reset(true);
			}
			background.enabled = true;
		}
		// Sprite should be back to normal.
		else {
			spriteRenderer.sprite = tapSprites[tapNumber];
			background.enabled = false;
			_isPressed = false;
		}
	}
	//Setting it false if another magnifier is clicked when one is already pressed.
	//Also, setting it false if the magnifier is zoomed in.
	public void Reset(bool setBool) {
		tapNumber = 0;
		spriteRenderer.sprite = tapSprites[tapNumber];
		if(setBool)
			_isPressed = false;
	}

	public bool GetPressStatus() {
		return _isPressed;
	}
}
