/*
 * Sets the KeepUpright stiffness to 0.1 while this component is enabled and to 0 while it is
 * disabled.
 */
using UnityEngine;

public class SCR_SaltShaker : MonoBehaviour
{
	public SCR_KeepUpright KeepUpright;
	
	public void OnEnable()
	{
		KeepUpright.Stiffness = 0.1f;
	}
	public void OnDisable()
	{
		KeepUpright.Stiffness = 0;
	}
}
