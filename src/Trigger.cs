/*
 * Lets a trigger component run the action components placed after it on the same object. SendEvent
 * raises an optional state event, checks that sending and the component are both enabled, then
 * ActivateEvent walks the components in order.
 */
using UnityEngine;

public interface IActionTrigger
{
}

public static class TriggerExtensions
{
    public static void SendEvent(this ITrigger self)
    {
        ISendEventEnabled isEventEnabled = self as ISendEventEnabled;
        MonoBehaviour self2 = self as MonoBehaviour;

        if (isEventEnabled == null || isEventEnabled.SendEventEnabled())
        {
            if (self2 != null && self2.enabled)
            {
                Trigger.ActivateEvent(self2);
            }
        }
    }
}

public abstract class Trigger : MonoBehaviour, IActionTrigger, ISendEventEnabled, ITrigger
{
    public string stateChangeName = "";

    public void SendEvent()
    {
        if (stateChangeName.Length > 0) { BrareNexController.stateChangeEvent(stateChangeName); }
        TriggerExtensions.SendEvent(this);
    }

    public virtual bool SendEventEnabled()
    {
        return true;
    }

    /// <summary>
    /// Only IActionTrigger components are considered. After self, each IAction runs, and the first
    /// ITrigger after at least one action ends the run. With [A, act1, act2, B, act3], A runs act1
    /// and act2; with [A, B, act1], A also runs act1.
    /// </summary>
    public static void ActivateEvent(MonoBehaviour self)
    {
        MonoBehaviour[] all = self.gameObject.GetComponents<MonoBehaviour>();
        bool done = false;
        bool foundActions = false;
        for (int i = 0; i < all.Length; ++i)
        {
            if (all[i] is IActionTrigger)
            {
                if (all[i] == self)
                {
                    done = true;
                }
                else if (done)
                {
                    if (all[i] is IAction)
                    {
                        foundActions = true;
                        (all[i] as IAction).OnEvent();
                    }
                    else if(foundActions && all[i] is ITrigger)
                    {
                        break;
                    }
                }
            }
        }
    }
}
