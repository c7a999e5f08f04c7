using UnityEngine;
using System;
using TouchScript.Gestures;

/// <summary>
/// Shows pressedSprite while pressed and restores the sprite captured in Start on release. Either
/// gesture component may be absent; the missing one is simply not wired up.
/// </summary>
public class PressTextureSwap : MonoBehaviour {

	public Sprite pressedSprite;
	public SpriteRenderer spriteRenderer;
	private Sprite defaultSprite;
	// Use this for initialization
	void Start () {
		defaultSprite = spriteRenderer.sprite;
	}
	
	void OnEnable(){
		// Casting a Unity object to bool checks that the component exists, so a missing gesture is
		// skipped without error.
		if((bool)GetComponent<PressGesture>()){
			GetComponent<PressGesture>().Pressed += swap;
		}
		if((bool)GetComponent<ReleaseGesture>()){
			GetComponent<ReleaseGesture>().Released +=  swapBack;
		}
	}
	
	void OnDisable(){
		if((bool)GetComponent<PressGesture>()){
			GetComponent<PressGesture>().Pressed -= swap;
		}
		if((bool)GetComponent<ReleaseGesture>()){
			GetComponent<ReleaseGesture>().Released -=  swapBack;
		}
	}
	
	void swap(object sender, System.EventArgs e){
		spriteRenderer.sprite = pressedSprite;
	}
	
	void swapBack(object sender, System.EventArgs e){
		spriteRenderer.sprite = defaultSprite;
	}
}
