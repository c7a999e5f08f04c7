/*
 * Steps the sprite renderer through Sprites on each trigger, either wrapping or stopping at the
 * last one. It fires an optional listener whenever the last sprite is shown.
 */
using UnityEngine;
using System.Linq;

[RequireComponent(typeof(SpriteRenderer))]
// Swaps the SpriteRenderer's sprite to a new sprite on trigger.
public class ACTION_TextureSwap : ActionEvent
{
	public Sprite[] Sprites = new Sprite[2];
	public bool Loop;

	protected int currentIndex = 0;
	public TRIGGER_OnDirectEvent OnReachLast;

	public override void OnEvent()
	{
		// The first trigger shows index 1. With three sprites and no Loop, the sequence is 1, 2, 2
		// and so on.
		currentIndex++;
		if( Loop ){
			currentIndex %= Sprites.Length;
		}else{
			currentIndex = Mathf.Min( Sprites.Length - 1, currentIndex );
		}

		// Without Loop, this fires again on every trigger once the end is reached.
		if( currentIndex == Sprites.Length - 1 && OnReachLast != null ){
			OnReachLast.ExternalActivate();
		}

		gameObject.GetComponent<SpriteRenderer>().sprite = Sprites[ currentIndex ];
	}
}
