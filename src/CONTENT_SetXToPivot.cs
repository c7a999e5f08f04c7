/*
 * Every LateUpdate sets local x to mesh width × ScalarX × scale; y is kept and z becomes zero.
 */
using UnityEngine;

public class CONTENT_SetXToPivot : MonoBehaviour
{
	public float ScalarX = 1;

	public void LateUpdate()
	{
		transform.localPosition =  new Vector2 (GetComponent<MeshRenderer> ().bounds.size.x * ScalarX * transform.localScale.x, transform.localPosition.y);
	}
}
