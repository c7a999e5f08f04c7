/*
 * On its first Update, spawns a copy of BedPrefab at this position, puts it under the same parent,
 * and destroys itself.
 */
using UnityEngine;

public class CUSTOM_SpawnBedSheet : MonoBehaviour
{
	public GameObject BedPrefab;
	
	private void Update()
	{
		BedPrefab.transform.position = transform.position;
		var obj = Instantiate(BedPrefab);
		obj.transform.parent = transform.parent;

		Destroy(gameObject);
	}
}
