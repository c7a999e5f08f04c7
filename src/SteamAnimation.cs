/*
 * Plays steam and a whistle on tap, and stops both once the watched sprite is hidden. A tap while
 * steam is already running does nothing, and isPlaying makes Update watch the sprite only after a
 * tap.
 */
using UnityEngine;
using TouchScript.Gestures.Simple;
using TouchScript.Gestures;
using TouchScript.Layers; 
using UnityEngine.Sprites;
using UnityEngine.Serialization;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TouchScript.Events;
using System;
using UnityEngine.UI;
using System.Security.Policy;


	public class SteamAnimation : MonoBehaviour {
		
		public ParticleSystem steam;
		public AudioClip whistle;
		public SpriteRenderer sprite;
		
		private bool isPlaying;
		
		void Start () {
			isPlaying = false;
		}
		
		void OnEnable () {
			if(GetComponent<TapGesture>()!= null)
				GetComponent<TapGesture>().Tapped += HandleTapped;
		}
		
		void OnDisable() {
			if(GetComponent<TapGesture>()!= null)
				GetComponent<TapGesture>().Tapped -= HandleTapped;
		}
		
		void HandleTapped (object sender, EventArgs e)
		{
			if(steam.isStopped) {
				isPlaying = true;
				steam.Play();
				// Needs an AudioSource on this same object.
				GetComponent<AudioSource>().PlayOneShot(whistle);
			}
		}
		
		void Update() {
			if(isPlaying) {
				// Checked every frame, so hiding the sprite from elsewhere is what ends the steam.
				if(!sprite.enabled) {
					steam.Stop();
					GetComponent<AudioSource>().Stop();
					isPlaying = false;
				}
			}
		}
	} 
