/*
 * Checks trigger and action dispatch on plain GameObjects built inline, without any Host.Build
 * setup. Triggers are fired directly through ExternalActivate or SendEvent. ACTION_Toggle's effect
 * is read from the target's activeSelf.
 */
using UnityEngine;
using Xunit;

// A trigger runs the actions after it on the same object, in component order, up to the next trigger.
public class TriggerTests : WorldTest
{
    private static GameObject Target(string name)
    {
        GameObject target = new GameObject(name);
        // Targets start inactive, so one toggle shows up as activeSelf becoming true.
        target.SetActive(false);
        return target;
    }

    [Fact]
    public void ATriggerRunsTheActionsAfterItUpToTheNextTrigger()
    {
        GameObject first = Target("first");
        GameObject second = Target("second");
        GameObject third = Target("third");
        GameObject switchObject = new GameObject("switch");
        TRIGGER_OnDirectEvent trigger = switchObject.AddComponent<TRIGGER_OnDirectEvent>();
        switchObject.AddComponent<ACTION_Toggle>().Target = first;
        switchObject.AddComponent<ACTION_Toggle>().Target = second;
        // The second trigger closes the first trigger's group, so only the first two toggles
        // belong to the first trigger.
        TRIGGER_OnDirectEvent next = switchObject.AddComponent<TRIGGER_OnDirectEvent>();
        switchObject.AddComponent<ACTION_Toggle>().Target = third;

        trigger.ExternalActivate();
        Assert.True(first.activeSelf);
        Assert.True(second.activeSelf);
        Assert.False(third.activeSelf);

        next.ExternalActivate();
        Assert.True(third.activeSelf);
        // Firing the second trigger must not rerun the earlier toggles, which would switch first
        // back off.
        Assert.True(first.activeSelf);
    }

    [Fact]
    public void ADirectEventActionRunsAnotherObjectsTrigger()
    {
        GameObject lamp = Target("lamp");
        GameObject receiver = new GameObject("receiver");
        TRIGGER_OnDirectEvent listener = receiver.AddComponent<TRIGGER_OnDirectEvent>();
        receiver.AddComponent<ACTION_Toggle>().Target = lamp;
        GameObject sender = new GameObject("sender");
        TRIGGER_OnDirectEvent start = sender.AddComponent<TRIGGER_OnDirectEvent>();
        // The sender's action points at a trigger on another object, so firing the sender runs the
        // receiver's toggle.
        sender.AddComponent<ACTION_DirectEvent>().Event = listener;

        start.ExternalActivate();
        Assert.True(lamp.activeSelf);
    }

    [Fact]
    public void ADisabledTriggerSendsNothing()
    {
        GameObject lamp = Target("lamp");
        GameObject switchObject = new GameObject("switch");
        TRIGGER_OnDirectEvent trigger = switchObject.AddComponent<TRIGGER_OnDirectEvent>();
        switchObject.AddComponent<ACTION_Toggle>().Target = lamp;
        // Disabling the trigger component alone must stop ExternalActivate from reaching the
        // toggle.
        trigger.enabled = false;

        trigger.ExternalActivate();
        Assert.False(lamp.activeSelf);
    }

    [Fact]
    public void ATriggerWhoseSendEventEnabledRefusesSendsNothing()
    {
        GameObject lamp = Target("lamp");
        GameObject area = new GameObject("area");
        area.AddComponent<BoxCollider2D>();
        SCR_CameraTargetArea target = area.AddComponent<SCR_CameraTargetArea>();
        area.AddComponent<ACTION_Toggle>().Target = lamp;

        // SendEvent sends nothing until TriggerOnSwitch is set. After that, the same call runs the
        // toggle on the area.
        target.SendEvent();
        Assert.False(lamp.activeSelf);

        target.TriggerOnSwitch = true;
        target.SendEvent();
        Assert.True(lamp.activeSelf);
    }
}
