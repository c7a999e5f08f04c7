/*
 * Adds pan handling to the tap-driven sprite swapper: while panning, it shows the pan sprite at
 * the current tap index.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;

public class PanTapTextureSwapper : TapTextureSwapper {
	public Sprite[] panSprites;
	protected void OnEnable(){
		base.OnEnable();
		GetComponent<PanGesture>().Panned += HandlePanned;
		GetComponent<PanGesture>().PanCompleted += HandlePanCompleted;
		
	}
	
	
	
	protected virtual void HandlePanCompleted(object sender, EventArgs e){
		
	}
	
	protected void OnDisable(){
		base.OnDisable();
		GetComponent<PanGesture>().Panned -= HandlePanned;
		GetComponent<PanGesture>().PanCompleted -= HandlePanCompleted;
		
	}
	
	protected virtual void HandlePanned(object sender, EventArgs e){
		// tapNumber ranges from 0 to tapSprites.Length - 1, so panSprites needs at least that many
		// entries.
		spriteRenderer.sprite = panSprites[tapNumber];
	}
}
