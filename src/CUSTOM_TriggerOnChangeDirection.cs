/*
 * While the object is dragged, fires its event on each physics step where the horizontal velocity
 * flips sign. A flip shows as a negative product of the previous and current x velocity.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody2D))]
public class CUSTOM_TriggerOnChangeDirection : Trigger, IOnDragEnd, IOnDragStart
{

	bool isDragged = false;

	float previousVel = 0;

	void FixedUpdate ()
	{

		float currentVel = GetComponent<Rigidbody2D> ().velocity.x;

		if (previousVel * currentVel < 0 && isDragged) {
			SendEvent ();
		}


		previousVel = currentVel;

	}

	public void OnDragStart ()
	{
		isDragged = true;
	}

	public void OnDragEnd (List<GameObject> overlap)
	{
		isDragged = false;
	}

}
