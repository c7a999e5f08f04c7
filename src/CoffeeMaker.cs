/*
 * Each tap adds one to a counter and acts on its new value. State 1 lights the coffee light,
 * states 2 and 3 swap the pot sprite, and state 4 turns the light off. The fifth tap goes past
 * MAX_STATES and calls Reset, which sets the counter to 0 and shows the first pot sprite again.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class CoffeeMaker : MonoBehaviour
{

	public GameObject coffeeLight;
	public GameObject coffeePot;
	public Sprite[] coffeeSprites;
	private int coffeeState;
	private SpriteRenderer coffeePotRenderer;

	enum CoffeeStates {
		Empty,
		CoffeeMakerOn,
		Filling,
		Full,
		CoffeeMakerOff
	}
	/// <summary>
	/// Equals the index of CoffeeMakerOff, so any counter value above it wraps through Reset.
	/// </summary>
	int MAX_STATES = 4; //not including empty state.

	// Use this for initialization
	void Start () {
		// The as cast gives null if the pot's renderer is not a SpriteRenderer.
		coffeePotRenderer = coffeePot.GetComponent<Renderer> () as SpriteRenderer;
	}

	protected void OnEnable() {
		GetComponent<TapGesture> ().Tapped += tappedHandler;
	}

	protected void OnDisable() {
		GetComponent<TapGesture> ().Tapped -= tappedHandler;
	}

	protected void tappedHandler(object sender, System.EventArgs e) {
		coffeeState = coffeeState + 1;
		if (coffeeState > MAX_STATES) {
			Reset ();
		} else {
			switch (coffeeState) {
			case ((int)CoffeeStates.Empty):
				break;
			case((int)CoffeeStates.CoffeeMakerOn):
				coffeeLight.GetComponent<Renderer> ().enabled = true;
				break;
			case ((int)CoffeeStates.Filling):
				// The sprite index is the state minus one: Filling (2) shows coffeeSprites[1] and
				// Full (3) shows [2]. Reset uses [0], so the array needs at least three sprites.
				coffeePotRenderer.sprite = coffeeSprites [coffeeState - 1];
				break;
			case((int)CoffeeStates.Full):
				coffeePotRenderer.sprite = coffeeSprites [coffeeState - 1];
				break;
			case((int)CoffeeStates.CoffeeMakerOff):
				coffeeLight.GetComponent<Renderer> ().enabled = false;
					break;

			}
		}
	}

	private void Reset() {
		coffeeState = 0;
		coffeePotRenderer.sprite = coffeeSprites [coffeeState];
	}
}
