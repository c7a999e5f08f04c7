/*
 * Shared weather state: the last instance to start becomes Instance and resets weather to sun.
 */
using UnityEngine;

public class CUSTOM_WeatherStates : MonoBehaviour {

	public static CUSTOM_WeatherStates Instance;
	
	public WeatherStates weather;
	
	public void Start()
	{
		Instance = this;
		
		weather = WeatherStates.sun;
	}
	
}
