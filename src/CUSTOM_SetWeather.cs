/*
 * On event, sets the shared weather to ToWeather if the weather singleton exists.
 */
using UnityEngine;

public class CUSTOM_SetWeather : ActionEvent {

	public WeatherStates ToWeather;

	public override void OnEvent ()
	{
		if(CUSTOM_WeatherStates.Instance != null)
			CUSTOM_WeatherStates.Instance.weather = ToWeather;
	}
}
