/*
 * Logs the configured text on each event in large bold rich text, prefixed by the parent's and its
 * own name, with this object as the log context.
 */
using UnityEngine;

public class _ACTION_Debug : ActionEvent {
	public string LogText = string.Empty;

	public override void OnEvent()
	{
        if (transform.parent != null)
            Debug.Log("<size=21>" + transform.parent.name + " -> " + name + " :  <b>" + LogText + "</b></size>\n", gameObject);
        else
            Debug.Log("<size=21> -> " + name + " :  <b>" + LogText + "</b></size>\n", gameObject);
    }
}
