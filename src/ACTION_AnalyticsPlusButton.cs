/*
 * Start overwrites the inherited analytics fields, replacing any inspector values with a
 * plus-button tap event tagged with the current scene.
 */
using UnityEngine;

public class ACTION_AnalyticsPlusButton : ACTION_AnalyticsEvent {

	public void Start () {
		EventName = "Tap Plus Button";
		ParameterName = "Scene";
		Parameter = Application.loadedLevelName;
	}
}
