/*
 * Every frame, enables TriggerCollider while the scene's time of day is below
 * PersistentData.DayDuration and disables it otherwise.
 */
using UnityEngine;

public class Custom_DayNightTriggerArea : MonoBehaviour
{
    public BoxCollider2D TriggerCollider;
    public PersistentData ScenePersistentData;

    public void Update() {
        if(ScenePersistentData.CurrentTimeOfDay < PersistentData.DayDuration) {
            this.TriggerCollider.enabled = true;
        } else {
            this.TriggerCollider.enabled = false;
        }
    }

}
