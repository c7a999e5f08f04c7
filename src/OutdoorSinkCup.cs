/*
 * Draws water from any listed sink whose fill collider overlaps this cup's collider. It lowers
 * that sink and raises its own fill at drainRate per second, up to capacity, and shows fullSprite
 * once full.
 */
using UnityEngine;

public class OutdoorSinkCup : MonoBehaviour {

	public OutdoorSink[] drainFrom;
	public SpriteRenderer fullSprite;
	public float capacity = 2;
	public float drainRate = 0.2f;
	public float fill;
	public bool full;

	// Update is called once per frame
	void Update () {
		// The 0.02 margin counts the cup as full near capacity; with capacity 2, that is above
		// 1.98.
		if( fill <= capacity - 0.02f ) {
			full = false;
			
			foreach( OutdoorSink s in drainFrom ) {
				if( s.scale > 0.01f ) {
					if( GetComponent<Collider>().bounds.Intersects( s.fillCollider.bounds ) ) {
						s.Fill( -drainRate * Time.deltaTime );
						fill = Mathf.Min( capacity, fill + drainRate * Time.deltaTime );
					}
				}
			}
		} else {
			full = true;
		}
		
		fullSprite.enabled = full;		
	}
}
