/*
 * Fires the event at random: each frame there is a threshold chance of firing.
 */
using System;
using UnityEngine;

public class CUSTOM_TriggerOnInterval : Trigger
{
	
	public float threshold = 0.005f;
	
	
	private void Update()
	{
		
		var eventTime = UnityEngine.Random.value;
 
        // Random.value is in [0, 1]. With 0.005 at 60 fps, events come on average every 200
        // frames, about 3.3 seconds, so the rate depends on frame rate.
        if (eventTime < threshold)
        {
			SendEvent();
		}
	}
}
