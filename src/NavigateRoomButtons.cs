/*
 * An arrow button that counts taps and hands itself to ArrowController, which reads and resets
 * numTaps. It remembers its starting sprite color so it can be restored later.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using TouchScript;

public class NavigateRoomButtons : TapTextureSwapper {
	public Directions direction;
	public NavigationEnlarge nav;
	public int numTaps;
	public ArrowController arrowController;
	Camera _cam;
	public Color _origColor;
	private ZoomEventManager zoomEventManager;
	private Vector3 _camOrigin;
	
	public enum Directions {Top, Bottom, Left, Right};
	// Use this for initialization
	protected override void Start () {
		_cam = Camera.main;
		// Recorded here so SetOriginalColor can undo the highlight color that ArrowController
		// applies.
		_origColor = spriteRenderer.color;
		_camOrigin = _cam.transform.position;
	}
	
	protected override void OnEnable(){
		GetComponent<TapGesture>().Tapped += tappedHandler;
		ZoomEventManager.OnZoomClicked += ZoomHandler;
		ZoomEventManager.OnZoomOutClicked += ZoomOutHandler;
	}
	
	protected override void OnDisable(){
		GetComponent<TapGesture>().Tapped -= tappedHandler;
		ZoomEventManager.OnZoomClicked -= ZoomHandler;
		ZoomEventManager.OnZoomOutClicked -= ZoomOutHandler;
	}
	
	private void ZoomHandler(){
	}
	
	private void ZoomOutHandler(){
	}
	
	/// <summary>
	/// Overrides the base handler, so no sprite swapping happens. The count goes up before the
	/// controller reads it, so the first tap arrives as 1.
	/// </summary>
	protected override void tappedHandler(object sender, EventArgs e){
		numTaps++;
		arrowController.ArrowClicked(this);
	}
	
	public void SetOriginalColor(){
		spriteRenderer.color = _origColor;
	}
}
