/*
 * Renames the game object this action is on to ChangeTo when triggered.
 */
using UnityEngine;

public class ACTION_Rename : ActionEvent {
	public string ChangeTo;

	public override void OnEvent ()
	{
		gameObject.name = ChangeTo;
	}
}
