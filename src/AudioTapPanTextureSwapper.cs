/*
 * Adds a sound to PanTapTextureSwapper's pan handling. The first HandlePanned call plays myClip at
 * the object's position, and playedAudio blocks repeats until HandlePanCompleted clears it.
 */
using System;
using UnityEngine;

public class AudioTapPanTextureSwapper : PanTapTextureSwapper 
{
	public AudioClip myClip;
	
	private bool playedAudio;

	protected override void Start()
	{
		base.Start();
		playedAudio = false;
	}

	protected override void HandlePanned(object sender, EventArgs e)
	{
		base.HandlePanned(sender, e);
		if (playedAudio) return;
		AudioSource.PlayClipAtPoint(myClip, transform.position);
		playedAudio = true;
	}

	protected override void HandlePanCompleted(object sender, EventArgs e)
	{
		playedAudio = false;
	}
}
