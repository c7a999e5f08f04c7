/*
 * Tracks how long each object stays in the area. Once an object has stayed longer than Duration,
 * broadcasts TargetMethodInvoke with particleSysEmissionRate as the argument to the object and its
 * children, once per stay. Leaving the area removes the timer, so re-entering starts a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Custom_CookMore : PhysicsArea
{
    public float Duration = 3f;
    public string TargetMethodInvoke = string.Empty;

    public int particleSysEmissionRate = 80;

    public Dictionary<SCR_InGameObject, DurationData> Overlapping = new Dictionary<SCR_InGameObject, DurationData>();

    public void Update()
    {
        foreach (var item in Overlapping)
        {
            item.Value.Duration += Time.deltaTime;
            if (!item.Value.Triggered && item.Value.Duration > Duration)
            {
                // A destroyed object's key compares equal to null, so it gets no message but is
                // still marked triggered.
                if (item.Key != null)
                    item.Key.BroadcastMessage(TargetMethodInvoke, particleSysEmissionRate, SendMessageOptions.DontRequireReceiver);
                item.Value.Triggered = true;
            }
        }
    }

    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        if (!Overlapping.ContainsKey(overlapObject))
            Overlapping.Add(overlapObject, new DurationData());
    }

    protected override void OverlapEnd(SCR_InGameObject overlapObject)
    {
        Overlapping.Remove(overlapObject);
    }
}
