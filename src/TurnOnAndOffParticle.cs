/*
 * Toggles one particle system between playing and stopped on each tap of this object. It listens
 * for taps only while enabled, and only if a TapGesture is present.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Layers; 
using TouchScript.Gestures;
using UnityEngine.Sprites;
using UnityEngine.Serialization;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TouchScript.Events;



	public class TurnOnAndOffParticle : MonoBehaviour {
		public ParticleSystem particle;
		
		void OnEnable () {
			if(GetComponent<TapGesture>()!= null)
				GetComponent<TapGesture>().Tapped += handlerTapped;
		}
		
		void OnDisable() {
			if(GetComponent<TapGesture>()!= null)
				GetComponent<TapGesture>().Tapped -= handlerTapped;
		}
		
		void handlerTapped(object sender, System.EventArgs e) {
			if(particle.isPlaying) { 
				particle.Stop();
			} else {
				particle.Play();
			}
		}
	} 
