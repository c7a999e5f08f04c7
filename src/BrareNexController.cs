/*
 * Sends events to the hosting web page by evaluating script that calls the page's newUnityEvent
 * function, if it exists, with a JSON string. stateChangeEvent sends only when the state differs
 * from the last one sent. analyticsLogEvent turns its property dictionary into a JSON object of
 * string values. Every inserted value first passes through EscapeForEval.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using System.Text;
using System.Linq;


public class BrareNexController : MonoBehaviour
{
	/// <summary>
	/// Starts empty, so a change to the empty string is never sent.
	/// </summary>
	private static string stateEvent = string.Empty;
	public static string lastStateEvent = string.Empty;

	public static void appLoaded()
	{
		Application.ExternalEval( "if(typeof(newUnityEvent) != 'undefined'){ newUnityEvent(\"{\\\"event\\\":\\\"appLoaded\\\",\\\"data\\\":{}}\"); };");
	}

	public static void stateChangeEvent(string newState)
	{
		if (newState != stateEvent)
		{
			Application.ExternalEval( "if(typeof(newUnityEvent) != 'undefined'){ newUnityEvent(\"{\\\"event\\\":\\\"stateChange\\\",\\\"data\\\":{\\\"state\\\":\\\""+EscapeForEval(newState)+"\\\"}}\"); };");
			// Keeps the state that was current before this change.
			lastStateEvent = stateEvent;
			stateEvent = newState;
		}
	}

	public static void analyticsLogEvent (string evt, IDictionary<string, object> properties)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("{");
		bool hasFields = false;
		string propertiesString = "{}";
		if (properties != null) {
			// Each value is sent as a string, so a count of 3 arrives as "3".
			foreach( KeyValuePair<string,object> entry in  properties )
			{
				sb.Append("\\\"");
				sb.Append(EscapeForEval(entry.Key));
				sb.Append("\\\":\\\"");
				sb.Append(EscapeForEval(Convert.ToString(entry.Value)));
				sb.Append("\\\",");
				hasFields = true;
			}
			if (hasFields)
			{
				// Drops the comma after the last pair; an empty dictionary yields {}.
				sb.Remove(sb.Length - 1, 1);
			}
			sb.Append("}");
			propertiesString = sb.ToString();
		}

		Application.ExternalEval( "if(typeof(newUnityEvent) != 'undefined'){ newUnityEvent(\"{\\\"event\\\":\\\"analytics\\\",\\\"data\\\":{\\\"name\\\":\\\""+EscapeForEval(evt)+"\\\",\\\"properties\\\":"+ propertiesString +"}}\"); };");
	}

	// Escapes a value for a JSON string that sits inside a double-quoted script literal
	private static string EscapeForEval(string value)
	{
		// Null is returned unchanged.
		if (value == null)
			return value;
		string json = value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r");
		// The second pass escapes the JSON again for the outer script string. A quote in the value
		// ends up as \\\" and reads back as \" inside the JSON.
		return json.Replace("\\", "\\\\").Replace("\"", "\\\"");
	}
}
