/*
 * Each event plays the next clip with its matching loop flag, wrapping back to the first. If the
 * arrays are empty or differ in length, the current clip replays.
 */
using UnityEngine;

public class Custom_AudioInSequence : ActionEvent {
	
	public AudioClip[] Ordered;
	public bool[] IsLoop;
	bool hasPlayed;
	private int orderedIndex;

	public override void OnEvent ()
	{
		if(Ordered.Length > 0 && IsLoop.Length > 0 && Ordered.Length == IsLoop.Length)
		{
			orderedIndex = orderedIndex % Ordered.Length;
			gameObject.GetComponent<AudioSource>().clip = Ordered[orderedIndex];
			gameObject.GetComponent<AudioSource>().loop = IsLoop[orderedIndex];
		}
		gameObject.GetComponent<AudioSource>().Play();
		orderedIndex++;
	}
}
