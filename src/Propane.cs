/*
 * A propane burner. A tap or a finished pan cycles the flame from off to low, then high, then off.
 * While the flame plays, FixedUpdate checks whether any pot renderer is enabled and starts or
 * stops the boil particles to match. Reset turns everything off and rewinds the cycle.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class Propane : ResetObject {

	public ParticleSystem flame1;
	public ParticleSystem flame2;
	public ParticleSystem boilSystem;
	
	public GameObject[] pots;

	bool potOnStove;
	bool isBoiling;
	int highLevel;
	
	void FixedUpdate()
	{
		if(flame1.isPlaying)
		{
			IsPotOnStove();
			if(!isBoiling && potOnStove)
			{
				// boil 
				isBoiling = true;
				boilSystem.Play();
			}else if(isBoiling && !potOnStove)
			{
				isBoiling = false;
				boilSystem.GetComponent<ParticleSystem>().Stop();
			}
			
		}
	}
	
	void IsPotOnStove()
	{
		bool hasPot = false;
		// The loop stops at the first pot whose renderer is enabled.
		for(int i = 0; i < pots.Length && !hasPot;++i)
		{
			if(pots[i].GetComponent<Renderer>().enabled)
			{
				hasPot = true;
			}
		}
		
		potOnStove = hasPot;
		
		
	}
	
	protected virtual void OnEnable() {

		GetComponent<SimplePanGesture>().PanCompleted += panHandler;

		GetComponent<TapGesture>().Tapped += tapHandler;
	}

	protected virtual void OnDisable() {

		GetComponent<SimplePanGesture>().PanCompleted -= panHandler;

		GetComponent<TapGesture>().Tapped -= tapHandler;
	}
	
	protected void panHandler (object sender, System.EventArgs e) {

		ChangeFlame();


	}
	
	protected void tapHandler (object sender, System.EventArgs e) {

		ChangeFlame();


	}
	
	void ChangeFlame()
	{
		// Trace from highLevel 0 with the flame off: the first call raises it to 1, starts the
		// flames, and case 1 sets low sizes and moves to 2. The next call hits case 2 (high sizes,
		// moves to 3). The next hits case 3, which stops everything and sets 0. The call after
		// that starts over at case 1.
		if(!flame1.isPlaying)
		{
			highLevel++;
			flame1.Play();
			flame2.Play();
		}
				
		switch(highLevel)
		{
			case 0:
				flame1.Stop();
				flame2.Stop();
				boilSystem.Stop();
				highLevel++;
				break;
			
			case 1:
				
				// These sizes apply to particles emitted from now on.
				flame1.startSize = 1.5f;
				flame2.startSize = 1.5f;
				boilSystem.startSize = .5f;
				highLevel++;
				break;
			
			case 2:
				
				flame1.startSize = 2.5f;
				flame2.startSize = 2.5f;
				boilSystem.startSize = 1.0f;
				highLevel++;
				break;
			
			case 3: // reset
			
				flame1.Stop();
				flame2.Stop();
				boilSystem.Stop();
				highLevel = 0;
			
			    break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Rewinding highLevel to 0 makes the next tap relight at the low setting.
	/// </summary>
	public override void Reset(){
		
		potOnStove = false;
		isBoiling = false;
		flame1.Stop();
		flame2.Stop();
		boilSystem.Stop();
		highLevel = 0;
		
	}

}
