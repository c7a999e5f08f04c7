/*
 * Fires when the velocity moves far from a smoothed average, at most once every SecondsInterval.
 * Each frame the average moves 5% toward the current velocity.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class TRIGGER_VelocityChanged : Trigger
{
	public float Threshold = 1f;
	public float SecondsInterval = 1f;
	float interval;
	Vector2 smoothedVelocity = Vector2.zero;

	public void Update()
	{
		interval -= Time.deltaTime;
		smoothedVelocity = Vector2.Lerp(smoothedVelocity, GetComponent<Rigidbody2D>().velocity, 0.05f);

		// The squared gap is divided by 250. With Threshold 1, the gap must be more than about
		// 15.8 units per second.
		float dif = (smoothedVelocity - GetComponent<Rigidbody2D>().velocity).sqrMagnitude / 250f;

		if(dif > Threshold && interval < 0)
		{
			interval = SecondsInterval;
			SendEvent();
		}
	}
}
