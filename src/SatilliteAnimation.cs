/*
 * A door action that, after the base step and once the rotation has reached its target in
 * magnitude, shows the first sprite when open and the second when closed.
 */
using UnityEngine;


public class SatilliteAnimation : DoorAction 
{
	public Sprite[] sprites;
	public SpriteRenderer spriteRenderer;

	public bool utilitiesView;


	//--------------> main loop ----------------------> open and close door ----
	protected override void FixedUpdate () 
	{
		
		base.FixedUpdate();
        
		if(initialized && Mathf.Abs(rotation) >= Mathf.Abs(rotationTarget))
		{
			if(isOpen)
			{
				spriteRenderer.sprite = sprites[0];
			}else
			{
				spriteRenderer.sprite = sprites[1];
			}
		}
	}
}
