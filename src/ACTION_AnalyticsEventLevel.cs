/*
 * Sends an Amplitude event named EventNamePrepend followed by the loaded scene name. The event
 * always carries the elapsed level time and can carry one extra parameter.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ACTION ⁂/ ACTION_AnalyticsEventLevel ⁂")]
public class ACTION_AnalyticsEventLevel : ActionEvent {

	[Header("Event name is Application.loadedLevelName, also passes 'Level Time' Time.timeSinceLevelLoad")]
	public string EventNamePrepend;
	[Header("Parameter to send (not required)")]
	public string ParameterName;
	public string Parameter;
	
	public override void OnEvent()
	{
		// Seconds since load become minutes, which are then divided by the time scale; e.g. 90 s
		// at scale 1 gives 1.5.
		float levelTime = Time.timeSinceLevelLoad / 60.0f / Time.timeScale;

		if(ParameterName == string.Empty){
			// The format "#.0" keeps one decimal and drops a leading zero, so 0.5 minutes is sent
			// as the string ".5".
			Dictionary<string, object> parameterDictionary = new Dictionary<string, object> {
				{"Level Time", levelTime.ToString("#.0")}
			};

			Amplitude.Instance.logEvent(EventNamePrepend+Application.loadedLevelName, parameterDictionary);
		}else{
			Dictionary<string, object> parameterDictionary = new Dictionary<string, object> {
				{"Level Time", levelTime.ToString("#.0")},
				{ParameterName, Parameter}
			};

			Amplitude.Instance.logEvent(EventNamePrepend+Application.loadedLevelName, parameterDictionary);
		}
	}
}
