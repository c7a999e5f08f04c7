/*
 * Turns per-step trigger-stay reports into start and end events for subclasses, counting only
 * colliders that pass the name filters. OnTriggerStay2D stamps each collider's OverlapData with
 * the step counter and calls OverlapStart on first sight. FixedUpdate ends any active entry that
 * was not restamped, then advances the counter. Disabling or destroying the component ends every
 * active overlap at once.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Collider2D))]
public class AREA_Overlap : MonoBehaviour
{
	int updateCount;

	Hashtable overlap;
	int id;
	OverlapData data;

	public string NameContainsFilter = string.Empty;
	public string NameExcludeFilter = string.Empty;

	public  void OnTriggerStay2D(Collider2D other)
	{
		if(enabled == false) { return; }

		if(other.name.ContainsOrEmpty(NameContainsFilter) && other.name.ExcludeOrEmpty(NameExcludeFilter) && other.name != "INTERNAL_INPUT")
		{							
			id = other.GetInstanceID();

			if(overlap.ContainsKey(id))
			{ 
				((OverlapData)(overlap[id])).UpdateCount = updateCount; 
			} 
			else
			{ 
				overlap.Add(id, new OverlapData(updateCount, other));
				OverlapStart(other);
			}
		}
	}

	public  void OnTriggerEnter2D(Collider2D other)
	{

	}

	public  void OnTriggerExit2D(Collider2D other)
	{

	}


	public virtual void FixedUpdate()
	{
		Validate();

		updateCount++;
	}

	void Validate(bool startCoroutine = true)
	{
		foreach(var entry in overlap.Values)
		{
			data = (OverlapData)entry;

			if(data.UpdateCount < updateCount && data.IsActive)
			{
				data.IsActive = false;
				OverlapEnd(data.Other);

				if(startCoroutine)
				{ StartCoroutine(RemoveAtValidate(data)); }
			}
		}
	}

	IEnumerator RemoveAtValidate(OverlapData remove)
	{
		yield return new WaitForFixedUpdate();
		// Removal waits a fixed step, so Validate has finished enumerating the table before an
		// entry leaves it.
		overlap.Remove(remove.Other.GetInstanceID()); 
	}

	public virtual void OverlapStart(Collider2D other) {}
	public virtual void OverlapEnd(Collider2D other) {}


	public void OnDisable()
	{
		OnEnd();
	}

	public void OnDestroy()
	{ 	
		if(enabled == false) { return; }
		
		OnEnd();
	}

	void OnEnd()
	{ 
		// Jumping the counter past every stamp makes each active entry end. Example: stamp 5 with
		// counter 5 becomes 5 < 7.
		updateCount += 2;
		Validate(false);
	}

	public void OnEnable()
	{
		updateCount = 0;
		overlap = new Hashtable();
	}
}
