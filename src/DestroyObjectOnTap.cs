using UnityEngine;
using TouchScript.Gestures;
using System.Collections.Generic;

public class DestroyObjectOnTap : MonoBehaviour {

	// The one we are about to release
	public RopeLegacy destroyObject;
	private List<GameObject> destroyList;

	// Run the legacy functionality of the rope preservation
	void Start(){
		destroyList = destroyObject.prefabs;	
	}
  private void OnEnable()
	{
		if(GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().Tapped += HandleTapped;
		}
	}
  
  private void OnDisable()
	{

		if(GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().Tapped -= HandleTapped;
		}
	}
  
	private void HandleTapped (object sender, System.EventArgs e)
	{
		//remove all instances of prefab objects
		for(int i = destroyList.Count - 1; i >= 0; i--){
			Destroy(destroyList[i]);
			destroyList.RemoveAt(i);
		}
	}
}
