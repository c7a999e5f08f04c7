/*
 * Runs the code-assigned Notify delegate when a trigger earlier on the same object fires this
 * action.
 */
using System;
using jp.valrovelstudios.notificationcenter;
using UnityEngine;

public class ACTION_Notify : ActionEvent
{
    [Header("Used to hook an action into code - set Notify on this behaviour to a method with no parameters through code.")]
    [HideInInspector]
    public Action Notify;

    public override void OnEvent()
    {
        Notify();
    }
}
