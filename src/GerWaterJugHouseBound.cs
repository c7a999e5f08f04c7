/*
 * Once a collider tagged GerWaterJug enters this trigger, the tracked object's y is held at this
 * object's height whenever its absolute y is no greater than this one's. This lasts until its x
 * leaves the minHorizon to maxHorizon range, and the range is not checked on frames where the
 * clamp applies.
 */
using UnityEngine;

public class GerWaterJugHouseBound : MonoBehaviour {

	public Transform objectTransform;

	public float minHorizon;

	public float maxHorizon;

	bool constraint;

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag.Equals("GerWaterJug"))
		{
			constraint = true;
		}
	}
	

	void Update()
	{

		//---------------> phase in and out---
		if(constraint)
		{
			if(Mathf.Abs(objectTransform.position.y) <= Mathf.Abs(transform.position.y)){
				objectTransform.position = new Vector3(objectTransform.position.x, transform.position.y, objectTransform.position.z);
				return;
			}
		}

		if(objectTransform.position.x > maxHorizon || objectTransform.position.x < minHorizon)
		{
			constraint = false;
		}
	}
}
