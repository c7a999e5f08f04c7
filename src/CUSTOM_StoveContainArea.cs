/*
 * Keeps objects inside the stove area drawn at sorting order 13 on the "Interior" layer and
 * uprights them when they are tilted. On leaving, objects go to order 18 and lose any
 * SCR_KeepUpright components.
 */
using UnityEngine;
using GlobalsExtensions;

public class CUSTOM_StoveContainArea : SCR_ContainsArea {
	
	private const float KeepUprightAngleThreshold = 40f;
	
	
	

	public void LateUpdate(){
			
		
		// Runs every LateUpdate for each object in AnyOverlapping, so it reapplies settings other
		// scripts changed during the frame.
		foreach(var overlap in AnyOverlapping){
			
			// eulerAngles.z lies in [0, 360). At z = 0 the difference is 270, so an
			// SCR_KeepUpright targeting 90 is added. At z = 250 it is 20, within the 40-degree
			// threshold, so any such component is removed.
			if (Mathf.Abs(270-overlap.transform.rotation.eulerAngles.z) > KeepUprightAngleThreshold){
				var keepUprightScript = overlap.GetOrAddComponent<SCR_KeepUpright>();
				keepUprightScript.TargetAngle = 90;	
			}
			else{
				var keepUprightScript = overlap.GetComponent<SCR_KeepUpright>();
				if (keepUprightScript != null){
					Destroy(keepUprightScript);
				}
			}

			// Covers every child sprite renderer, not only the root.
			var rendererList = overlap.GetComponentsInChildren<SpriteRenderer>();
			foreach(var renderer in rendererList){
				renderer.sortingOrder = 13;
				renderer.sortingLayerName = "Interior";
			}
		}
	}
	
	protected override void OverlapStart(SCR_InGameObject overlapObject)
	{
		base.OverlapStart(overlapObject);
		
	}
	
	protected override void OverlapEnd(SCR_InGameObject overlapObject)
	{
		base.OverlapEnd(overlapObject);
		// Upright components are removed from each renderer's object and from the root, since
		// either may carry one.
		var rendererList = overlapObject.GetComponentsInChildren<SpriteRenderer>();
			foreach(var renderer in rendererList){
				renderer.sortingOrder = 18;
				renderer.sortingLayerName = "Interior";
				
				var keepUprightScript = renderer.GetComponent<SCR_KeepUpright>();
				if (keepUprightScript != null){
					Destroy(keepUprightScript);
				}
			}
			var rootKeepUpright = overlapObject.GetComponent<SCR_KeepUpright>();
			if (rootKeepUpright != null){
				Destroy(rootKeepUpright);
			}
	}
	
}
