/*
 * Records the position in Awake and moves back to it on Reset, hiding the renderer when shouldHide
 * is set; Enable does nothing here and is there for subclasses to override.
 */
using UnityEngine;

public class ResetObject : MonoBehaviour {
	protected Vector3 originalPostion;
	public bool shouldHide =true;
	
	protected virtual void Awake()
	{
		originalPostion = transform.position;
	}
	
	virtual public void Enable(){
	}
	
	virtual public void Reset()
	{
		transform.position=originalPostion;
		if(shouldHide)
		{
			GetComponent<Renderer>().enabled=false;
		}
	}
	
	
}
