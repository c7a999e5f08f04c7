/*
 * Applies Offset as the Rigidbody2D's center of mass on Awake, then removes itself.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class SCR_NewCenterOfMass : MonoBehaviour
{
	public Vector2 Offset;

	public void Awake()
	{
		GetComponent<Rigidbody2D>().centerOfMass = Offset;
		Destroy(this);
	}
}
