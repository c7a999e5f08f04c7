/*
 * Physics area that times how long each object stays inside. Once an object has stayed longer than
 * Duration, it sends the named message once to that object and to each of its child transforms.
 * Overlap start adds an entry with fresh timing data and overlap end removes it, so leaving and
 * re-entering restarts the timer and allows another send.
 */
using UnityEngine;
using System.Collections.Generic;

public class AREA_OnStayForDuration : PhysicsArea
{
    public float Duration = 3f;
    public Dictionary<SCR_InGameObject, DurationData> Overlapping = new Dictionary<SCR_InGameObject, DurationData>();
    public string TargetMethodInvoke = string.Empty;

    public void Update()
    {
        foreach (var o in Overlapping)
        {
            o.Value.Duration += Time.deltaTime;

            if (!o.Value.Triggered && o.Value.Duration > Duration)
            {
                o.Value.Triggered = true;
                foreach (var c in o.Key.GetComponentsInChildren<Transform>())
                {
                    c.SendMessage(TargetMethodInvoke, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        if (!Overlapping.ContainsKey(overlapObject))
        {
            Overlapping.Add(overlapObject, new DurationData());
        }
    }

    protected override void OverlapEnd(SCR_InGameObject overlapObject)
    {
        Overlapping.Remove(overlapObject);   // Remove it anyway - it doesn't hurt.
    }
}
