/*
 * Slides the sidebar panel between x 0 and its scene-placed x position with iTween, and plays a
 * sound and the key button's animation. After most level loads it gives a short peek to hint that
 * it is there. It also remembers the last real scene for returning from the dashboard.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System.Linq;
using System;

using TouchScript;
using TouchScript.Gestures;
using UnityEngine.UI;

public class CUSTOM_SlideSidebar : MonoBehaviour {
	public string previousSceneName;
	public AudioClip openSound;
	public AudioClip closeSound;

	public RectTransform rectTrans;
	public Button openButton;
	public Image keyButton;
	public string keyAnimName;

	/// <summary>
	/// The loading scene that must not be recorded as the scene to return to.
	/// </summary>
	private string _dontLoadScene;
	private string _currentSceneName;
	
	Animator animator;
	float xOrigin;
	/// <summary>
	/// Set by PopSidebar and cleared by OpenTray, so a user tap during the one-second wait cancels
	/// the pending peek.
	/// </summary>
	bool canPlayPop = false;

	void Awake () {
		animator = keyButton.GetComponent<Animator>();
	}

	// Use this for initialization
	void Start () {
		// The editor position is treated as the open spot; the panel starts closed at x 0.
		xOrigin = this.transform.GetPositionX();
		this.transform.SetPositionX(0);
		previousSceneName = "IntroScene";
		_dontLoadScene = "HomesLoadingSceneDashboard";
	}

	public void OpenTray()
	{

		canPlayPop = false;

		iTween.Stop(rectTrans.gameObject);

		// Compares rounded values so a tween stopping at, say, 599.6 still counts as being at 600.
		if(Mathf.RoundToInt(rectTrans.position.x) == Mathf.RoundToInt(xOrigin))
		{
			Vector3 target = new Vector3(0, rectTrans.position.y, rectTrans.position.z);

			if (closeSound != null) {
				AudioSource.PlayClipAtPoint(closeSound, Camera.main.transform.position);
			}
			
			// ButtonInteract is named as the tween's completion callback to put the key animation
			// back to "Default".
			iTween.MoveTo(rectTrans.gameObject,iTween.Hash("position", target, "time", 0.75f, "oncomplete", "ButtonInteract"));
			animator.Play(keyAnimName);
		}
		else
		{

			Amplitude.Instance.logEvent("Open Tray");

			Vector3 target = new Vector3(xOrigin, rectTrans.position.y, rectTrans.position.z);

			if (openSound != null) {
				AudioSource.PlayClipAtPoint(openSound, Camera.main.transform.position);
			}

			iTween.MoveTo(rectTrans.gameObject, iTween.Hash("position", target, "time", 0.75f, "oncomplete", "ButtonInteract"));
			animator.Play(keyAnimName);
		}
	}

	public void QuickOpen()
	{
		// Peeks a sixth of the way, e.g. to 100 when xOrigin is 600, and QuickClose then slides
		// back to 0.
		Vector3 target = new Vector3(xOrigin / 6 , rectTrans.position.y, rectTrans.position.z);

		iTween.MoveTo(rectTrans.gameObject, iTween.Hash("position", target, "time", 0.375f, "oncomplete", "QuickClose"));
		animator.Play(keyAnimName);
	}

	public void QuickClose()
	{
		Vector3 target = new Vector3(0, rectTrans.position.y, rectTrans.position.z);
		
		iTween.MoveTo(rectTrans.gameObject,iTween.Hash("position", target, "time", 0.375f, "oncomplete", "ButtonInteract"));
	}

	void OnLevelWasLoaded () {
		if(Application.loadedLevelName != "IntroScene")
		{
			this.transform.SetPositionX(0);
		}

		_currentSceneName = Application.loadedLevelName;
		if(_currentSceneName != _dontLoadScene) {
			previousSceneName = _currentSceneName;
		}

		// Scenes whose lowercase name contains "load" get no peek.
		if(!_currentSceneName.ToLower().Contains("load")){
			StartCoroutine(PopSidebar());
		}
	}

	public IEnumerator PopSidebar()
	{
		canPlayPop = true;

		yield return new WaitForSeconds(1.0f);

		if(canPlayPop){
			canPlayPop = false;
			QuickOpen();
		}
	}

	private void ButtonInteract() {
		animator.Play("Default");
	}

}
