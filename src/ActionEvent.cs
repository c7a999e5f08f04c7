/*
 * Abstract component that requires an ITrigger on the same object; subclasses put their response
 * in OnEvent.
 */
using UnityEngine;

[RequireComponent(typeof(ITrigger))]
public abstract class ActionEvent : MonoBehaviour, IAction, IActionTrigger{

    public abstract void OnEvent();

}
