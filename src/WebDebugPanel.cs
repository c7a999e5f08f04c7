/*
 * Debug panel buttons: push the typed state to the host page, or hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class WebDebugPanel : MonoBehaviour
{
	public InputField stateInput;

	public void pushStateChange()
	{
		BrareNexController.stateChangeEvent(stateInput.text);
	}

	public void close()
	{
		this.gameObject.SetActive(false);
	}
}
