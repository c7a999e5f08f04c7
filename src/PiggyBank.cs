/*
 * Update starts a hit timer the first frame the hammer's bounds overlap the bank. More than two
 * seconds later it breaks the bank: hides the whole bank, disables its AudioScript, shows the
 * pieces, plays the smash sound and reveals loose coins. PiggyBankReset reverses this and sends
 * loose coins back home.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class PiggyBank : ResetObject {

	public GameObject hammer;
	public GameObject piggyBank;
	public GameObject[] piggyBankPeices;
	public AudioClip smashSound;
	public ActionObjectToSpecificObject[] coins;

	private float resetTimer;
	private float hitTimer;
	// Use this for initialization
	void Start () {
		ShowBrokenPieces (false);
	}

	// Update is called once per frame
	void Update () {
		if (resetTimer > 0) {
			float checkTime = Time.time - resetTimer;
			if (checkTime > 35 && checkTime < 35.05f) {
				PiggyBankReset ();
			}
		}

		if (GetComponent<Collider> ().bounds.Intersects (hammer.GetComponent<Collider> ().bounds)) {
			// Only the first overlap sets the timer, so holding the hammer on the bank does not
			// restart the countdown.
			if (hitTimer == 0) {
				hitTimer = Time.time;
			}
		}

		if (hitTimer > 0) {
			float checkTime = Time.time - hitTimer;
			// A hit at t = 4.0 breaks the bank on the first frame after 6.0. HitPiggyBank zeroes
			// hitTimer, so a hammer that still overlaps starts a new countdown on the next frame.
			if (checkTime > 2.00f) {
				HitPiggyBank ();
			}
		}
	}

	public void HitPiggyBank() {
		hitTimer = 0;
		piggyBank.GetComponent<Renderer> ().enabled = false;
		piggyBank.GetComponent<AudioScript> ().enabled = false;
		ShowBrokenPieces (true);
		GetComponent<AudioSource> ().PlayOneShot (smashSound);

		for (int i = 0; i < coins.Length; ++i) {
			// Coins for which IsObjectAttached is true are left as they are, both here and on
			// reset.
			if (!coins[i].IsObjectAttached()) {
				coins[i].GetComponent<Renderer> ().enabled = true;
			}
		}
	}

	public void PiggyBankReset() {
		piggyBank.GetComponent<Renderer> ().enabled = true;
		piggyBank.GetComponent<AudioScript> ().enabled = true;
		ShowBrokenPieces (false);

		hitTimer = 0;
		resetTimer = 0;

		for (int i = 0; i < coins.Length; ++i) {
			if (!coins[i].IsObjectAttached()) {
				coins[i].ReturnToHome();
			}
		}
	}

	private void ShowBrokenPieces(bool flag) {
		for (int i = 0; i < piggyBankPeices.Length; ++i) {
			piggyBankPeices [i].GetComponent<Renderer> ().enabled = flag;
		}
	}

	public override void Reset() {
		PiggyBankReset ();
	}
}
