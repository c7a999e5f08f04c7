/*
 * About every 0.1 seconds, sets the sprite to white with a random alpha between 0.3 and 1, making
 * it flicker.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Custom_ColorFlicker : MonoBehaviour {

	private float prevSwitch = 0f;
	void Update () {
	    if(Time.time - this.prevSwitch > 0.1f)
	    {
	        this.prevSwitch = Time.time;
            this.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Random.Range(0.3f, 1f));
	    }
	}
}
