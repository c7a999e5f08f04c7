using UnityEngine;

// Sets the active state of any game object.
public class ACTION_SetGameObjectEnabled : ActionEvent
{
	public GameObject Target;
	public bool SetTo = true;
	
	public override void OnEvent ()
	{
		Target.SetActive( SetTo );
	}
}
