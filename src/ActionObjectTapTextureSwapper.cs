/*
 * Extends ActionObjectToSpecificObject so that each tap moves the sprite on through tapSprites.
 * After the last sprite it wraps to index 0, or, with shouldLoop off, stays frozen until
 * ReturnToHome resets the index and the sprite.
 */
using UnityEngine;

public class ActionObjectTapTextureSwapper : ActionObjectToSpecificObject
{
	
	public Sprite[] tapSprites;
	protected SpriteRenderer spriteRenderer;
	protected int tapNumber=0;
	
	public bool shouldLoop=true;
	private bool shouldContinue=true;
	
	protected override void Start()
	{
		base.Start();		
		spriteRenderer=GetComponent<Renderer>() as SpriteRenderer;
	}
	
	protected override void OnEnable()
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped += tappedHandler;	
		base.OnEnable();
	}
	protected override void OnDisable()
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= tappedHandler;
		base.OnDisable();
	}
	
	protected virtual void tappedHandler(object sender, System.EventArgs e)
	{
		print(" Tapped "+tapNumber);
		tapNumber ++;
		// With three sprites, taps show index 1, then 2, then wrap to 0. Without looping, the wrap
		// clears shouldContinue, so sprite 2 stays on screen.
		if (tapNumber>= tapSprites.Length)
		{
			tapNumber=0;
			if (!shouldLoop)
			{
				shouldContinue=false;
			}
		}
		
		if (shouldContinue)
		{
			spriteRenderer.sprite=tapSprites[tapNumber];
		}
	}
	
	public override void ReturnToHome()
	{
		base.ReturnToHome();
		// spriteRenderer is still null if ReturnToHome runs before Start.
		if (spriteRenderer!=null)
		{
			spriteRenderer.sprite=tapSprites[0];
		}
		tapNumber=0;
		shouldContinue=true;
	}
}
