/*
 * Enlarges a group of four room arrows from a small resting state to a 2.5× view near the
 * bottom-right of the screen when the group is tapped. It shrinks the group back to 0.4× at its
 * starting position after timeToClose seconds open, or when a zoom event arrives. Children are
 * read by index: 0 is the tap target for the whole group, and 1 to 4 are the top, right, down and
 * left arrows. Update drives visibility and the close timer from flags that the tap and zoom
 * handlers set.
 */
using UnityEngine;
using TouchScript.Gestures;
using System;

public class NavigationEnlarge : MonoBehaviour {
	//sprite rend of whole group
	public SpriteRenderer navigationButtons;
	//sprite rend of whole group children
	public SpriteRenderer[] childButtons;
	public SetMagnifierButtons magButton;
	//sprite rend of origin of child
	public SpriteRenderer navigationButtonsTemp;
	public SetSideRoomLocations sideRooms;
	public float timeToClose = 10f;
	public float enlargeTimer = 1f;
	public float totalTime;
	bool _enlarged = false;
	bool _clickable = true;
	bool _enabled = true;
	bool _firstTime = true;
	bool _zoomed = false;
	Vector3 _originPosition;
	Vector3 _originalScale;
	Vector3 _finalPosition;
	NavigateRoomButtons _topButton;
	NavigateRoomButtons _rightButton;
	NavigateRoomButtons _downButton;
	NavigateRoomButtons _leftButton;

	// Use this for initialization
	void Start () {
		// Relies on the order of the renderers returned here: at least five entries, with the
		// arrows at 1 to 4 in top, right, down, left order, and each arrow carrying a
		// NavigateRoomButtons and a BoxCollider.
		childButtons = GetComponentsInChildren<SpriteRenderer>();
		_topButton = childButtons[1].GetComponent<NavigateRoomButtons>();
		_rightButton = childButtons[2].GetComponent<NavigateRoomButtons>();
		_downButton = childButtons[3].GetComponent<NavigateRoomButtons>();
		_leftButton = childButtons[4].GetComponent<NavigateRoomButtons>();
		//if no rooms change sprite and make inavtive
		if(sideRooms.topRoom == null) {
			// An arrow with no matching side room shows its second tap sprite and loses its
			// collider, so it can't be tapped.
			childButtons[1].GetComponent<NavigateRoomButtons>().spriteRenderer.sprite = _topButton.tapSprites[1];
			childButtons[1].GetComponent<BoxCollider>().enabled = false;
		}
		if(sideRooms.rightRoom == null) {
			childButtons[2].GetComponent<NavigateRoomButtons>().spriteRenderer.sprite = _rightButton.tapSprites[1];
			childButtons[2].GetComponent<BoxCollider>().enabled = false;
		}
		if(sideRooms.bottomRoom == null) {
			childButtons[3].GetComponent<NavigateRoomButtons>().spriteRenderer.sprite = _downButton.tapSprites[1];
			childButtons[3].GetComponent<BoxCollider>().enabled = false;
		}
		if(sideRooms.leftRoom == null) {
			childButtons[4].GetComponent<NavigateRoomButtons>().spriteRenderer.sprite = _leftButton.tapSprites[1];
			childButtons[4].GetComponent<BoxCollider>().enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
		// Runs every frame, so while a zoom is active the group's tap stays off and the arrows
		// stay hidden, whatever the tap handler toggled.
		if(_enabled == false) {
			//disable the big zoom button
			childButtons[0].GetComponent<TapGesture>().enabled = false;
			for(int i = 1; i <= 4; i++) {
				//disable sprite renderers
				childButtons[i].enabled = false;
			}
		}
		else {
			childButtons[0].GetComponent<TapGesture>().enabled = true;
			for(int i = 1; i <= 4; i++) {
				//enable sprite renderers
				childButtons[i].enabled = true;
			}
		}
		//shrink navigation arrows after a certain amount of time
		if(totalTime >= timeToClose) {
			// The timer only counts while _enlarged is set; with timeToClose 10 and enlargeTimer
			// 1, shrinking starts ten seconds after the last tap and ends one second later.
			ShrinkArrows(enlargeTimer);
			totalTime = 0f;
		}
		if(_enlarged) {
			totalTime += Time.deltaTime;
		}
	}
	/// Registers delegates for the event handling.
	protected void OnEnable()
	{
		GetComponent<TapGesture>().Tapped += tappedHandler;
		ZoomEventManager.OnZoomClicked += ZoomHandler;
		ZoomEventManager.OnZoomOutClicked += ZoomOutHandler;
	}

	/// Unregisters delegates for the event handling.
	protected void OnDisable()
	{
		GetComponent<TapGesture>().Tapped -= tappedHandler;
		ZoomEventManager.OnZoomClicked -= ZoomHandler;
		ZoomEventManager.OnZoomOutClicked -= ZoomOutHandler;
	}
	
	/// Event handler for <see cref="Gesture.Tapped"/> which is now used to enlarge the navigation buttons
	protected virtual void tappedHandler(object sender, EventArgs e) {
		//reset timer
		totalTime = 0f;
		if(_firstTime) {
			// Only the first tap records the resting position and computes the target: the
			// temporary renderer is scaled up and laid out at the bottom-right corner by
			// ResizeButtons, and its world position becomes _finalPosition.
			_originPosition = navigationButtons.transform.position;
			_originalScale = navigationButtons.transform.localScale;
			navigationButtonsTemp.transform.localScale = navigationButtonsTemp.transform.SetScaleXY(2.5f);
			_finalPosition = magButton.ResizeButtons(navigationButtonsTemp, 0, 0f, 0f, false);
			_firstTime = false;
		}
		if(!_enlarged && _clickable) {
			iTween.ScaleTo(navigationButtons.gameObject, iTween.Hash("scale", navigationButtons.transform.SetScaleXY(2.5f), "time", enlargeTimer));
			iTween.MoveTo(navigationButtons.gameObject, iTween.Hash("position", _finalPosition, "time", enlargeTimer));
			childButtons[0].enabled = false;
			// Toggles every child's TapGesture; ShrinkArrows toggles them again, so the two calls
			// must stay paired.
			SwitchTapGestures(childButtons);
			_enlarged = true;
		}
	}

	void ZoomHandler() {
		_enabled = false;
		// _enabled was just cleared, so that test always passes; the group shrinks only if it has
		// been opened and is still open, and taps stay blocked until ZoomOutHandler runs.
		if((!_firstTime) && _enlarged && (!_enabled) && _clickable) {
			ShrinkArrows(1f);
			_enlarged = false;
			_clickable = false;
		}
	}

	void ZoomOutHandler() {
		_enabled = true;
		_clickable = true;
	}

	void ShrinkArrows(float tweenTime) {
		// Shrinks to 0.4 rather than to the recorded scale, and _enlarged stays set until the move
		// tween calls ChangeState.
		iTween.ScaleTo(navigationButtons.gameObject, iTween.Hash("scale", navigationButtons.transform.SetScaleXY(0.4f), "time", tweenTime));
		iTween.MoveTo(navigationButtons.gameObject, iTween.Hash("position", _originPosition, "time", tweenTime, "oncomplete", "ChangeState"));
		childButtons[0].enabled = true;
		// Resets each arrow's tap count and colour so the arrows reopen unselected.
		ChangeColorsBack(childButtons);
		SwitchTapGestures(childButtons);
	}

	void ChangeState() {
		_enlarged = false;
	}

	void SwitchTapGestures(SpriteRenderer[] childSpriteRends) {
		foreach(SpriteRenderer child in childSpriteRends) {
			TapGesture tap = child.GetComponent<TapGesture>();
			tap.enabled = !tap.enabled;
		}
	}

	void ChangeColorsBack(SpriteRenderer[] childSpriteRends) {
		for(int i = 1; i <= 4; i++) {
			NavigateRoomButtons child = childSpriteRends[i].GetComponent<NavigateRoomButtons>();
			child.numTaps = 0;
			child.SetOriginalColor();
		}
	}
}
