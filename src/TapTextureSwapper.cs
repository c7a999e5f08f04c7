/*
 * Base sprite swapper: each tap shows the next sprite in tapSprites, wrapping to index 0, then
 * calls the TextureTap hook. Members are virtual so subclasses can replace the tap behavior or
 * extend it.
 */
using UnityEngine;
using TouchScript.Gestures;
using System;

public class TapTextureSwapper : MonoBehaviour {

	public Sprite[] tapSprites;
	public SpriteRenderer spriteRenderer;
	protected int tapNumber;
	
	protected virtual void Start(){

	}

	protected virtual void OnEnable(){
		GetComponent<TapGesture>().Tapped += tappedHandler;
	}
	
	protected virtual void OnDisable(){
		GetComponent<TapGesture>().Tapped -= tappedHandler;
		
	}
	
	protected virtual void tappedHandler(object sender, System.EventArgs e){
		// tapNumber starts at 0, so the first tap shows index 1. With two sprites, taps alternate
		// 1, 0, 1.
		tapNumber++;
		if(tapNumber>= tapSprites.Length){
			tapNumber = 0;
		}
		spriteRenderer.sprite = tapSprites[tapNumber];
	
		TextureTap();
		
	} 
	
	/// <summary>
	/// Called after the sprite changes, so overrides see the new sprite and tapNumber.
	/// </summary>
	protected virtual void TextureTap(){
		
	}

}
