/*
 * Start runs as a coroutine. It waits two fixed physics steps, then calls Door.AdditiveAnimate
 * with -1 on each child transform of Target.
 */
using UnityEngine;
using System.Collections;
using GlobalsExtensions;

public class SCR_PreTransformDoorSnapshot : MonoBehaviour
{
	public ANIM_OpenDoor Door;
	public Transform Target;
	
	public IEnumerator Start()
	{
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();

		foreach (Transform transform in Target.GetChildTransforms()) {
			Door.AdditiveAnimate(transform, -1);
		}
	}
}
