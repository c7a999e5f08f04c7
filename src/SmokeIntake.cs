/*
 * Lets a tap start pulling the live smoke particles straight up, and a later tap put the smoke
 * back as it was. HandleTapped toggles the button sprite and sets flags. LateUpdate acts on those
 * flags each frame: it extracts while smokeDies is set and restores velocities once after
 * ResetSmoke. Start records the emission rate and sorting so they can be restored.
 */
using TouchScript.Gestures;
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




	public class SmokeIntake : MonoBehaviour {

		public SpriteRenderer onButton;
		public ParticleSystem smoke;
		public ParticleSystem extractSmoke;
		
		
		public string sortingLayerName= "Interior";
		public int sortingOrder = 16;
		public float yVelocity = 8f;
		
		private bool smokeDies;
		private float smokeTimer;

		private bool turnOffIntake;

		/// <summary>
		/// A single velocity, taken from the first live particle when extraction starts, is later
		/// given back to every particle.
		/// </summary>
		private Vector3 originalVelocity;

		private float originalEmmisionRate;
		private bool resetSmokeVelocity;

		private string originalSortingLayerName;
		private int originalSortingOrder;
		
		private bool extractorOn;
		
		void Start () {
		
			smokeDies = false;
			extractorOn = false;
			turnOffIntake = false;
			resetSmokeVelocity = false;
			
			originalSortingLayerName = smoke.GetComponent<Renderer>().sortingLayerName;
			originalSortingOrder = smoke.GetComponent<Renderer>().sortingOrder;
			
			originalEmmisionRate = smoke.emissionRate;
		}
		

		void OnEnable () {
			if(GetComponent<TapGesture>() != null)
				GetComponent<TapGesture>().Tapped += HandleTapped;
		}
		
		void OnDisable() {
			if(GetComponent<TapGesture>() != null)
				GetComponent<TapGesture>().Tapped -= HandleTapped;
		}
		
		void HandleTapped (object sender, EventArgs e)
		{
			onButton.enabled = !onButton.enabled;
			// With no braces, this check governs the whole if/else below, so when the smoke is not
			// playing a tap only toggles the button sprite.
			if(smoke && smoke.isPlaying) 
		
				if(!onButton.enabled && extractorOn) {
					// Reached only when the tap leaves the button hidden while extraction runs.
					// Any other tap on playing smoke takes the else branch, which starts or
					// continues extraction and moves the smoke to the configured sorting layer.
					ResetSmoke ();
					extractorOn = false;
				}
				else {
					smokeDies = true;
					smokeTimer = Time.time;

					smoke.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
					smoke.GetComponent<Renderer>().sortingOrder = sortingOrder;
				}

			
		}
		
		void extract() {
			int i = 0;
	        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[smoke.particleCount];
	        int count = smoke.GetParticles(particles);
			
			if(count > 0 && !extractorOn) {
				originalVelocity= particles[0].velocity;
			}
	          while (i < count) {
	            // With yVelocity 8, every particle then rises at 8 units per second with no
	            // sideways drift.
	            particles[i].velocity = new Vector3(0f, yVelocity, 0f);
	            i++;
	        }

	        smoke.SetParticles(particles, count);
			extractorOn = true;
			if(!extractSmoke) {
				Debug.LogError("Add extract smoke game object");
				return;
			}
			extractSmoke.Play();
		}
		
		void LateUpdate() {
			if(smokeDies) {
				extract();
				// Once more than a second has passed since the tap, emission drops to 1 particle
				// per second while extraction continues.
				if(Mathf.Abs(smokeTimer - Time.time) > 1f) {
					smoke.emissionRate = 1;
				}
			}
			
			if(resetSmokeVelocity) {
				ResetVelocity();
			}	
		}
		
		void ResetSmoke() {
			Debug.Log("Reset Smoke...");
			smoke.emissionRate = originalEmmisionRate;
			smokeDies = false;
			resetSmokeVelocity = true;
			
			smoke.GetComponent<Renderer>().sortingLayerName = originalSortingLayerName;
			smoke.GetComponent<Renderer>().sortingOrder = originalSortingOrder;
			extractSmoke.Stop();
		}
		
		void ResetVelocity() {
			int i = 0;
	        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[smoke.particleCount];
	        int count = smoke.GetParticles(particles);

	          while (i < count) {
	            particles[i].velocity = originalVelocity;
	            i++;
	        }
	        smoke.SetParticles(particles, count);
			resetSmokeVelocity = false;
		}
	} 
