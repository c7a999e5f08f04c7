/*
 * Each pan start shows the next sprite in panSprites, wrapping to the start at the end.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using System;

public class PanTextureSwapper : MonoBehaviour {

	public Sprite[] panSprites;
	public SpriteRenderer spriteRenderer;
	protected int panNumber;
	
	protected void OnEnable(){
		GetComponent<PanGesture>().PanStarted += pannedHandler;
	}
	
	protected void OnDisable(){
		GetComponent<PanGesture>().PanStarted -= pannedHandler;
	}
	
	protected void pannedHandler(object sender, System.EventArgs e){
		// The count is raised before display, so the first pan shows index 1. With three sprites
		// the order is 1, 2, 0, 1.
		panNumber++;
		if(panNumber>= panSprites.Length){
			panNumber = 0;
		}
		spriteRenderer.sprite = panSprites[panNumber];
	}
}
