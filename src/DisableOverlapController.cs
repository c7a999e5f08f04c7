/*
 * Lets this object's colliders stop colliding with solid colliders they start inside, until they
 * separate. While isInitial, OnTriggerStay2D collects overlapping non-trigger colliders. After one
 * fixed step, Start makes the object ignore collisions with them and turns its colliders solid.
 * FixedUpdate restores collision with each collected collider once the bounds stop intersecting,
 * and the component destroys itself when none remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisableOverlapController : MonoBehaviour
{
	public List<Collider2D> overlap = new List<Collider2D>();

	bool isInitial = true;
	bool isActive;

	public IEnumerator Start()
	{
		yield return new WaitForFixedUpdate();

		isInitial = false;

		foreach(var o in overlap)
		{
			GetComponents<Collider2D>().FindAll(a => a.isTrigger).ForEach(a => Physics2D.IgnoreCollision(o, a));
		}

		isActive = true;

		GetComponents<Collider2D>().ForEach(a => a.isTrigger = false);
	}

	public  void OnTriggerStay2D(Collider2D other)
	{
		if(isInitial)
		{
			if(other.isTrigger == false)
			{
				overlap.Add(other);
			}
		}
	}

	public void FixedUpdate()
	{
		if(isActive)
		{
			var colliders = GetComponents<Collider2D>();
			var awake = colliders[0].attachedRigidbody.IsAwake();

			// Iterates backwards so RemoveAt does not skip an entry.
			for(int i = overlap.Count - 1; i >= 0; i--)
			{ 
				if(awake || overlap[i].attachedRigidbody == null || overlap[i].attachedRigidbody.IsAwake())
				{
					var contains = true;

					foreach(var col in colliders)
					{
						// A collider stays ignored only while it intersects the bounds of every
						// own collider.
						if(col.bounds.Intersects2D(overlap[i].bounds) == false)
						{
							contains = false;
						}
					}

					Debug.DrawRay(overlap[i].transform.position, Vector3.up * 2, Color.green);

					if(contains == false)
					{ 
						colliders.ForEach(a => Physics2D.IgnoreCollision(overlap[i], a, false));
						overlap.RemoveAt(i);
					}
				}
			}

			if(overlap.Count == 0)
			{
				Destroy(this);
			}
		}
	}

	public void OnDestroy()
	{
		if(isActive == false)
		{
			isActive = true; 
			GetComponents<Collider2D>().ForEach(a => a.isTrigger = false);
		}

		foreach(var o in overlap)
		{
			GetComponents<Collider2D>().ForEach(a => Physics2D.IgnoreCollision(o, a, false));
		}
	}
}
