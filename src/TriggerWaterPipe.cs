/*
 * Starts ParticlesToActivate each time a particle collision is reported on this object.
 */
using UnityEngine;

public class TriggerWaterPipe : MonoBehaviour {

	public ParticleSystem ParticlesToActivate;
	
	void OnParticleCollision(GameObject other)
	{
		print(" particle collision");
		ParticlesToActivate.Play();
	}
}
