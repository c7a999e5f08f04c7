/*
 * On each event, advances the sprite index at once but shows the new sprite only after delay
 * seconds, and ignores events in between. Update counts the timer down, fires OnSwitch if the
 * sprite actually changes, then assigns Sprites[currentIndex]. OnReachLast fires when the index
 * reaches the last sprite, before that sprite is shown.
 */
using UnityEngine;

public class ACTION_TextureSwapWithDelay : ACTION_TextureSwap {
	
	public TRIGGER_OnDirectEvent OnSwitch;
	private float timer = 0;
	public float delay=2;
	
	private bool canProgressToNext = true;
	
	public void Update()
	{
		if(timer>0)
		{
			timer-=Time.deltaTime;
		}
		if(timer<=0 && !canProgressToNext)
		{
			if(OnSwitch!=null && this.gameObject.GetComponent<SpriteRenderer>().sprite != Sprites[currentIndex])
				OnSwitch.ExternalActivate();
			
			timer = 0;
			
			canProgressToNext = true;
			
			// Changes the texture but sets current index ahead of time for delay control
			this.gameObject.GetComponent<SpriteRenderer>().sprite = Sprites[currentIndex];
		}
	}
	
	public override void OnEvent()
	{
		if(canProgressToNext)
		{
			timer = delay;

			canProgressToNext = false;
			
			currentIndex ++;
			
			if(Loop)
			{
				currentIndex %= Sprites.Length;
			}
			else
			{
				currentIndex = Mathf.Min(Sprites.Length-1, currentIndex);
			}
			
			if(currentIndex==Sprites.Length-1 && OnReachLast !=null)
			{
				OnReachLast.ExternalActivate();
			}
		}
	}
}
