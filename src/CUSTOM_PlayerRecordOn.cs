/*
 * Copies recordPlayer into the static playerOn on each event. All instances share this one flag.
 */
using UnityEngine;

public class CUSTOM_PlayerRecordOn : ActionEvent
{
	public bool recordPlayer;
	public static bool playerOn = false;
	
	public override void OnEvent()
	{
		playerOn = recordPlayer;
	}
}
