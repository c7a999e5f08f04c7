/*
 * Spawns a hanging cord from Resources as a child at this trigger's origin and hands it this
 * trigger and the AttachTo body. An external activation sends the trigger's event.
 */
using UnityEngine;

public class TRIGGER_HangingCord : Trigger, IExternalActivatable
{
	const string HangingCordPrefabName = "Prefab_HangingCord";
	[Header("Specify what the cord is attached to.")]
	public Rigidbody2D AttachTo;

	void Start()
	{
		var hangingCord = Instantiate (Resources.Load(HangingCordPrefabName)) as GameObject;
		hangingCord.transform.localPosition = Vector3.zero;
		hangingCord.transform.SetParent(transform, false);

		hangingCord.GetComponentInChildren<HangingCordController>().Initialize(this, AttachTo);
	}
	
	public void ExternalActivate()
	{
		SendEvent();
	}
}
