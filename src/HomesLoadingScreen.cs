/*
 * Keeps the first child SpriteRenderer lit and hides the rest in Awake, then every switchSpeed
 * seconds flips one randomly chosen other window.
 */
using UnityEngine;

public class HomesLoadingScreen : MonoBehaviour {
	public float switchSpeed = 0.1f;
	private float _timer;
	private SpriteRenderer[] _windows;

	void Awake(){
		_windows = transform.GetComponentsInChildren<SpriteRenderer>();
		for(int i=1; i<_windows.Length; i++){
			_windows[i].enabled = false;
		}
		_timer = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if (_windows.Length > 1 && Mathf.Abs(_timer-Time.time) > switchSpeed){
			// A lower bound of 1 skips the first renderer, and the int overload excludes the upper
			// bound.
			int randomWindow = Random.Range(1, _windows.Length);
			_windows[randomWindow].enabled = !_windows[randomWindow].enabled;
			_timer = Time.time;
		}
	}
}
