/*
 * Extends ActionObjectToSpecificObject so that every drag shows a sprite picked at random from
 * randomSprites. After the base BeginMove runs, it sets the local position from the bar copy's
 * world x and y.
 */
using UnityEngine;
using TouchScript.Gestures; 

public class ActionObjectChangeSprite : ActionObjectToSpecificObject {

	//need to pick out a random sprite from a list of sprite and switch to that sprite
	public Sprite [] randomSprites;
	private SpriteRenderer sr;
    protected override void Start()
    {
		sr = this.GetComponent<Renderer> () as SpriteRenderer;
        base.Start();
    }
    
    public override void BeginMove()
    {

		// The integer Range excludes its upper bound, so the index runs from 0 to Length - 1.
		// randomSprites needs at least one entry.
		float randomFloat = Random.Range (0,randomSprites.Length);
		int randomInt = Mathf.FloorToInt (randomFloat);
		sr.sprite = randomSprites [randomInt];
    
        base.BeginMove();

		//offset the background 
		transform.localPosition = new Vector3 (objectInActionBar.transform.position.x,objectInActionBar.transform.position.y, originalPosition.z);
	}
    
   
}
