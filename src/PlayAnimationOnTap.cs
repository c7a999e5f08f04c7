/*
 * Fires the Animator trigger named by triggerWord each time this object's TapGesture reports a
 * tap. Nothing happens when the object has no Animator.
 */
using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// Unity adds a TapGesture alongside this component, which the subscription in OnEnable relies on.
/// </summary>
[RequireComponent(typeof(TapGesture))]

public class PlayAnimationOnTap : MonoBehaviour {

	public string triggerWord = "GoMove";

	// Use this for initialization
	void OnEnable () {
		if ( GetComponent<TapGesture>() ) 
		{
			GetComponent<TapGesture>().Tapped += tapHandler;
		}
	}
	
	void OnDisable () {
		if ( GetComponent<TapGesture>() ) 
		{
			GetComponent<TapGesture>().Tapped -= tapHandler;
		}
	}

	private void tapHandler(object sender, System.EventArgs e)
	{
		Animator animator = gameObject.GetComponent<Animator>();
		if(animator != null){
			animator.SetTrigger(triggerWord);
		} 
	}
}
