using UnityEngine;

/// <summary>
/// When the event fires, sets the emission rate of ps to newEmissionRate, if ps is assigned.
/// </summary>
public class Custom_SetParticleSysEmission : ActionEvent {
	
	public ParticleSystem ps;
	public int newEmissionRate;
	
	public override void OnEvent() {
		if(ps != null) {
			ps.emissionRate = newEmissionRate;
		}
	}
}
