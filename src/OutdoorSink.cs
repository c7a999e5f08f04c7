/*
 * Keeps a fill level as the y scale of fillObject, clamped between its starting y scale and
 * maxFillScale. Fill adds or removes amounts, and Update shows the level and drains it at
 * drainRate per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class OutdoorSink : MonoBehaviour {

	static LinkedList< OutdoorSink > sinks = new LinkedList< OutdoorSink >();

	public GameObject fillObject;
	public Collider fillCollider;
	public float maxFillScale = 1;
	public float drainRate = 0.1f;
	[HideInInspector]
	public float scale;
	float minFillScale;

	void Start () {
		scale = minFillScale = fillObject.transform.localScale.y;
	}

	public void Fill(float amount) {
		scale = Mathf.Clamp( scale + amount, minFillScale, maxFillScale ); 
	}
	
	// Update is called once per frame
	void Update () {
		fillObject.transform.localScale = new Vector3( fillObject.transform.localScale.x, scale, fillObject.transform.localScale.z );
		// The drain is applied after the scale is shown, so the display trails by one frame.
		scale = Mathf.Clamp( scale - drainRate * Time.deltaTime, minFillScale, maxFillScale ); 
	}
}
