/*
 * Tapping this object hides the linked ActionObject's renderer and then calls its ReturnToHome;
 * the tap handler is hooked on enable and unhooked on disable.
 */
using UnityEngine;


public class ActionObjectRegenerate : MonoBehaviour
{
	public ActionObject actionObj;

	protected virtual void OnEnable()
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped += startHandler;
	}
	protected virtual void OnDisable()
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= startHandler;
	}
	
	protected virtual void startHandler(object sender, System.EventArgs e)
	{
		actionObj.GetComponent<Renderer>().enabled=false;
		
		actionObj.ReturnToHome();
		
	}

}
