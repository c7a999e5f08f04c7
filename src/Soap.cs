/*
 * Enables the soap container's collider only while the bathtub water plays, and stops every listed
 * particle system once after the water turns off.
 */
using UnityEngine;

public class Soap : MonoBehaviour {

	public Bathtub bath;
	
	public GameObject soapContainer;
	
	public ParticleSystem[] particles;
	
	private bool hasChanged;
	void Start () 
	{
		soapContainer.GetComponent<Collider>().enabled = false;
	}
	
	void FixedUpdate () 
	{
		soapContainer.GetComponent<Collider>().enabled = bath.IsWaterOn();	
		if (bath.IsWaterOn()){
			// Records that water ran, so particles stop once per switch-off.
			hasChanged = true;
		}
		if (!bath.IsWaterOn() && hasChanged){
			for (int i = 0; i < particles.Length; i++) {
				particles[i].Stop();
			}
			hasChanged = false;
		}
	}
}
