/*
 * Applies enableOnStart once to a target object: its own Renderer, plus every SpriteRenderer and
 * 3D Collider under it. The work runs on the first FixedUpdate where isEnabled is false, then sets
 * the flag. Clearing isEnabled from elsewhere makes it apply again.
 */
using UnityEngine;
public class EnableGameObject : MonoBehaviour 
{
	public GameObject objectToEnable;
	public bool isEnabled;
	public bool enableOnStart = true;



	protected virtual void FixedUpdate () {
		if (!isEnabled) 
		{
			if (objectToEnable.GetComponent<Renderer>() != null)
			{
				objectToEnable.GetComponent<Renderer>().enabled = enableOnStart;
			}
			print (" enable " + objectToEnable.name);
			EnableSpriteRendererAndCollider(objectToEnable, enableOnStart);
			isEnabled = true;
		}
	}
	private void EnableSpriteRendererAndCollider(GameObject parent, bool flag)
	{
		//enable/disable all sprite renderers
		SpriteRenderer[] spriteRenderers = parent.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer sprRend in spriteRenderers)
		{
			sprRend.enabled = flag;
		}

		//enable/disable all colliders
		Collider[] colliders = parent.GetComponentsInChildren<Collider>();
		foreach (Collider col in colliders)
		{
			col.enabled = flag;

			//enable/disable child object sprite renderers with colliders
			SpriteRenderer[] childSprs = col.GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer spr in childSprs)
			{
				spr.enabled = flag;
			}
		}
	}
}
