/*
 * Starts or stops the target particle system, and optionally its children, depending on SetTo.
 */
using UnityEngine;

public class ACTION_SetParticleSystem : ActionEvent
{
	public ParticleSystem Target;
	public bool SetTo = true;
	public bool WithChildren = true;
	
	public override void OnEvent ()
	{
		if( SetTo ){
			Target.Play( WithChildren );
		}else{
			Target.Stop( WithChildren );
		}
	}
}
