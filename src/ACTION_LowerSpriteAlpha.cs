/*
 * Each event lowers the sprite's alpha by decFactor. When the alpha would reach zero or below, the
 * sprite becomes fully transparent white instead.
 */
using UnityEngine;

public class ACTION_LowerSpriteAlpha : ActionEvent {

	public SpriteRenderer spRndr;
	public float decFactor = 0.2f;

	public override void OnEvent () {
	
		if (spRndr) {

			Color newColor = spRndr.color;
			newColor.a -= decFactor;
			
			if( newColor.a > 0f )
			{
				Color withAlphaColor = new Color( newColor.r, newColor.g, newColor.b, newColor.a );
				spRndr.color = withAlphaColor;
			}else{
				spRndr.color = new Color( 1f, 1f, 1f, 0f );
			}
		}
	}
}
