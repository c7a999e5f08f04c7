/*
 * Builds a frozen visual copy of a source: a call either creates a holder under Target with clones
 * of the source's objects, stripped of every component but transforms and sprite renderers, or
 * destroys the held copy. A source with ISnapshotData supplies its own object list; otherwise the
 * source itself is cloned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GlobalsExtensions;

public class ACTION_Snapshot : ActionEvent
{
	public GameObject Source;
	public GameObject Target;
	public bool RunOnStart;
	public bool ZeroOutZ = true;

	public string FlattenLayer = string.Empty;
	public int MinOrderInLayer = -1;

	private GameObject holder;
	private bool isHoldingSnapshot;

	public void Awake()
	{
		if(Target == null)
		{
			Target = gameObject;
		}
	}

	public IEnumerator Start()
	{
		// Runs after the first fixed update, so an automatic copy reflects positions after one
		// physics step.
		yield return new WaitForFixedUpdate();
		if(RunOnStart) { Generate(); }
	}

	public override void OnEvent()
	{
		Generate();
	}

	private void Generate()
	{
		// Calls alternate: the first creates a copy, the next removes it.
		if(isHoldingSnapshot)
		{
			isHoldingSnapshot = false;
			if(holder != null)
			{
				DestroyImmediate(holder);
			}
		} else
		{
			isHoldingSnapshot = true;

			holder = new GameObject("Holder (Generated)");
			if(Target == null)
			{
				holder.transform.parent = transform;
			} else
			{
				holder.transform.parent = Target.transform;
			}
			holder.transform.localPosition = Vector3.zero;
			holder.transform.localRotation = Quaternion.identity;
			holder.transform.localScale = Vector3.one;

			List<GameObject> childItems = null;
			var snapshotData = Source.GetComponentByInterface<ISnapshotData>();
			if(snapshotData == null)
			{
				childItems = new List<GameObject>() { Source };
			}
			else
			{
				childItems = snapshotData.GetSnapshotData();
			}
			

			foreach(var copyItem in childItems)
			{
				var copy = Instantiate(copyItem);
				copy.transform.parent = holder.transform;
				// World position and rotation are set again after parenting, so the clone sits
				// exactly over its original.
				copy.transform.position = copyItem.transform.position;
				copy.transform.rotation = copyItem.transform.rotation;
				copy.transform.localScale = copyItem.transform.localScale;

				if(ZeroOutZ)
				{
					foreach(Transform a in copy.GetComponentsInChildren<Transform>())
					{
						a.transform.localPosition = new Vector3(a.transform.localPosition.x, a.transform.localPosition.y, 0f);
					}
				}

				var childComponents = copy.GetComponentsSelfChildren<Component>();
				childComponents.Reverse();
				foreach(var component in childComponents)
				{
					if(component is SpriteRenderer)
					{
						if(FlattenLayer.Length > 0)
						{
							var renderer = (SpriteRenderer)component;
							renderer.sortingLayerName = FlattenLayer;
							// Order is raised to at least MinOrderInLayer; e.g. order -5 with
							// minimum -1 becomes -1, while order 3 stays 3.
							renderer.sortingOrder = Mathf.Max(renderer.sortingOrder, MinOrderInLayer);
						}
					}
					else if(component is Transform) { /* nothing to do */ } 
					else
					{
						// Colliders, bodies, scripts and everything else are removed, so the copy
						// only draws.
						Destroy(component);
					}
				}
			}
		}
	}
}
