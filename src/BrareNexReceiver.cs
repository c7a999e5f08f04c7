/*
 * Holds the debug panel's text fields. On the first Start of the session it reports app load to
 * the host page. The static flag stops later instances and scene reloads from sending it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrareNexReceiver : MonoBehaviour
{

	public RectTransform debugPanel;
	public Text stateText;
	public Text analyticsText;

	private static bool hasAppLoadedMessageBeenSent = false;

	public void Start()
	{
		// This sends a message back
		if (!hasAppLoadedMessageBeenSent)
		{
			hasAppLoadedMessageBeenSent = true;
			BrareNexController.appLoaded();
		}
	}

	void DebugMessage (string message)
	{
		stateText.text = message;
	}

	void Load (string json)
	{
		Debug.Log("Load:"+json);
	}

	void ChangeScene (string json)
	{
		Debug.Log("Change Scene:"+json);
	}
}
