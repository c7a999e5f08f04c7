/*
 * Fires this trigger's event once, Delay seconds after the object starts.
 */
using System.Collections;
using UnityEngine;

public class TRIGGER_OnSpawnDelay : Trigger {

    public float Delay = 0.1f;

	public IEnumerator Start() {
        yield return new WaitForSeconds(Delay);
        SendEvent();
    }

}
