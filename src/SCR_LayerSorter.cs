/*
 * A Border-layer area that moves an object's sprite to another sorting layer when the object
 * leaves the area travelling in the chosen direction.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class SCR_LayerSorter : PhysicsArea
{
	public SortDirection ActivateOn;
	public string SetOnOverlapEnd;

	private int CurrentItem = -100;

	Vector2 GetDirection()
	{
		switch(ActivateOn)
		{
			case SortDirection.Up:
				return Vector2.up;
			case SortDirection.Down:
				return -Vector2.up;
			default:
				return Vector2.up;
		}
	}

	protected override void OverlapStart(SCR_InGameObject overlapObject)
	{
	}

	protected override void OverlapEnd(SCR_InGameObject overlapObject)
	{
		Vector2 direction = GetDirection();
		// A positive dot product means the velocity points along the direction; e.g. with Down,
		// velocity (0,-3) gives 3 and switches layer, while (0,3) gives -3 and leaves it.
		if(SetOnOverlapEnd != string.Empty && Vector2.Dot(direction, overlapObject.GetComponent<Rigidbody2D>().velocity) > 0)
		{
			SpriteRenderer renderer = overlapObject.GetComponent<SpriteRenderer>();
			if(renderer != null)
			{
				CurrentItem--;
				renderer.sortingLayerName = SetOnOverlapEnd;
			}
		}
	}

	public void Start()
	{
		gameObject.SetLayerRecursively(LayerMask.NameToLayer("Border"));
	}
}
