/*
 * Two triggers that fire the inherited SendEvent when another object's name passes both filters:
 * one on a solid 2D collision, the other on entering a trigger collider.
 */
using UnityEngine;

[AddComponentMenu("Area/ TRIGGER_NewOnCollide ⁂")]
[RequireComponent(typeof(Collider2D))]
public class TRIGGER_NewOnCollide : Trigger
{
	public string NameContainsFilter = string.Empty;
	public string NameExcludeFilter = string.Empty;

	public void OnCollisionEnter2D(Collision2D coll)
	{
		// Both filter checks must pass, and each is given the empty default when left unset.
		if(coll.gameObject.name.ContainsOrEmpty(NameContainsFilter) && coll.gameObject.name.ExcludeOrEmpty(NameExcludeFilter))
		{
			SendEvent();
		}
	}
}

[AddComponentMenu("Area/ TRIGGER_NewOnOverlap ⁂")]
[RequireComponent(typeof(Collider2D))]
public class TRIGGER_NewOnOverlap : Trigger
{
	public string NameContainsFilter = string.Empty;
	public string NameExcludeFilter = string.Empty;

	public void OnTriggerEnter2D(Collider2D other)
	{
		// other.name is the collider's GameObject name, so both triggers filter on the same name.
		if(other.name.ContainsOrEmpty(NameContainsFilter) && other.name.ExcludeOrEmpty(NameExcludeFilter))
		{
			SendEvent();
		}
	}
}
