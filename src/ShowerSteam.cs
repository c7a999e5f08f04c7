/*
 * Fogs windows in two stages while the linked Shower runs and clears them in reverse after it
 * stops, timing each stage from the change in water state. showerTimer holds the start time while
 * water runs and is zero otherwise. showerStopTimer holds the stop time until the last window set
 * clears.
 */
using UnityEngine;

public class ShowerSteam : MonoBehaviour {

	public Shower shower;

	public GameObject[] windowSteam1;

	public GameObject[] windowSteam2;

	public ParticleSystem showerSteamParticles;

	public float timeToSteamParticles = 2.5f;

	public float timeToChangeWindow1 = 5.0f;

	public float timeToChangeWindow2 = 7.5f;

	private float showerTimer;
	private float showerStopTimer;

	void Update () 
	{
		if (shower.isWaterOn) 
		{
			if (showerTimer > 0) 
			{
				float diff = Time.time - showerTimer;
				// Each stage fires within a half-second window, possibly on several frames:
				// started at 10 s, steam plays 12.5–13 s, set 1 at 15–15.5, set 2 at 17.5–18.
				if (diff > timeToSteamParticles && diff < timeToSteamParticles + 0.5) 
				{
					showerSteamParticles.Play();
				}

				diff = Time.time - showerTimer;
				if (diff > timeToChangeWindow1 && diff < timeToChangeWindow1 + 0.5) 
				{
					TurnOnWindowSteam(windowSteam1, true);
				}

				diff = Time.time - showerTimer;
				if (diff > timeToChangeWindow2 && diff < timeToChangeWindow2 + 0.5) 
				{
					TurnOnWindowSteam(windowSteam2, true);
				}
			} 
			else 
			{
				// The first frame with water on records the start; stages are checked from the
				// next frame.
				showerTimer = Time.time;	
			}
		}
		else 
		{
			if (showerTimer > 0) 
			{
				// Zeroing showerTimer makes this stop step run once and sends later frames to the
				// stop-timer branch.
				showerSteamParticles.Stop();
				showerTimer = 0;
				showerStopTimer = Time.time;
			}
			else if (showerStopTimer > 0) 
			{
				float diff = Time.time - showerStopTimer;
				if (diff > timeToChangeWindow1 && diff < timeToChangeWindow1 + 0.5)
				{
					// Clearing reverses order: set 2 goes 5 s after stop, set 1 at 7.5 s.
					TurnOnWindowSteam(windowSteam2, false);		
				}

				diff = Time.time - showerStopTimer;
				if (diff > timeToChangeWindow2 && diff < timeToChangeWindow2 + 0.5)
				{
					TurnOnWindowSteam(windowSteam1, false);
					showerStopTimer = 0;
				}
			}
		}
	}

	void TurnOnWindowSteam (GameObject[] windows, bool flag) 
	{
		for (int i = 0; i < windows.Length; i++) 
		{
			windows[i].GetComponent<Renderer>().enabled = flag;
		}
	}
}
