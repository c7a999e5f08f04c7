/*
 * An ActionObject that clears isAttached before the base Start and before each return home.
 */
using UnityEngine;

public class ActionObjectUnmovable: ActionObject
{
	protected override void Start()
	{
		isAttached=false;
		base.Start();
	}

	public override void ReturnToHome()
	{
		isAttached=false;
		base.ReturnToHome();	
	}		

	
}
