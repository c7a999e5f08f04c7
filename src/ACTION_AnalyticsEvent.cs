/*
 * Sends one Amplitude event named EventName when the action fires, and attaches a single parameter
 * only when a parameter name is set.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ACTION ⁂/ ACTION_AnalyticsEvent ⁂")]
public class ACTION_AnalyticsEvent : ActionEvent {

	public string EventName;
	[Header("Parameter to send (not required)")] public string ParameterName ;
	public string Parameter ;

	public override void OnEvent()
	{
		// An empty ParameterName sends the event with no properties dictionary, so Parameter is
		// ignored.
		if(ParameterName == string.Empty){
			Amplitude.Instance.logEvent(EventName);
		}else{
			Dictionary<string, object> parameterDictionary = new Dictionary<string, object> {
				{ParameterName, Parameter}
			};

			Amplitude.Instance.logEvent(EventName, parameterDictionary);
		}
	}
}
