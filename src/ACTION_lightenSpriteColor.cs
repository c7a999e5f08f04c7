/*
 * Each event raises the red channel by lightenFactorPerTap and copies it to green and blue, giving
 * an opaque grey that lightens. Once red reaches 1, the sprite turns white and OnReachLast fires,
 * only the first time.
 */
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
public class ACTION_lightenSpriteColor : ActionEvent {
	
	public float lightenFactorPerTap=0.05f;
	public TRIGGER_OnDirectEvent OnReachLast;
	
	private bool hasTriggeredLastEvent = false;
	
	public override void OnEvent () {
		
		SpriteRenderer rndr = GetComponent<SpriteRenderer>();
		if(rndr)
		{
			
			Color newColor = rndr.color;
			
			newColor.r += lightenFactorPerTap;
			
			if(newColor.r< 1)
			{
				
				Color newCO = new Color(newColor.r, newColor.r, newColor.r, 1f);
				
				rndr.color = newCO;
				
			}else{
				
				// SET TO WHITE IF AT TO MAX LIGHTEN
				rndr.color = Color.white;
				
				if(OnReachLast!=null && !hasTriggeredLastEvent)
				{
					OnReachLast.ExternalActivate();
					hasTriggeredLastEvent = true;
				}
			}
		}
	}
	
	
}
