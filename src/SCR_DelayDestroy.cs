/*
 * When told it will be destroyed, detaches from its parent, stops its particle systems emitting
 * and looping, and destroys itself after Delay seconds, so particles already alive can fade out.
 */
using System.Collections;
using UnityEngine;
using GlobalsExtensions;

public class SCR_DelayDestroy : MonoBehaviour, IOnWillDestroy
{
	public float Delay = 5f;

	public void OnWillDestroy()
	{
		transform.parent = null;
		this.GetComponentsByInterface<ParticleSystem>().ForEach(a => a.enableEmission = false);
		this.GetComponentsByInterface<ParticleSystem>().ForEach(a => a.loop = false);
		StartCoroutine(TimedDestroySelf());
	}

	public IEnumerator TimedDestroySelf()
	{
		yield return new WaitForSeconds(Delay);
		Destroy(gameObject);
	}
}
