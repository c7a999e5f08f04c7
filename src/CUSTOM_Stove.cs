/*
 * Builds up a stove fire as logs are added. Awake records each fire's emission rate and starts
 * both at zero. Each event raises emission in proportion to logs added and enables the boil
 * trigger once enough logs are in.
 */
using UnityEngine;

public class CUSTOM_Stove : ActionEvent
{
    public ParticleSystem Fire1;
    public ParticleSystem Fire2;
    public GameObject BoilTrigger;

    public int LogsToEnable = 3;
    private int timesTriggered = 0;
	private float fireInitial1;
	private float fireInitial2;
	
	public void Awake()
	{
		BoilTrigger.SetActive(false);
		fireInitial1 = Fire1.emissionRate;
		fireInitial2 = Fire2.emissionRate;
		Fire1.emissionRate = 0f;
		Fire2.emissionRate = 0f;
		
		Fire2.gameObject.SetActive(false);
	}

	

    public override void OnEvent()
    {
        timesTriggered += 1;
        
        
        // Stays enabled on every later event too.
        if (LogsToEnable <= timesTriggered)
        {
            BoilTrigger.SetActive(true);
        }
        
        Fire1.gameObject.SetActive(true);
        Fire2.gameObject.SetActive(true);
		
		
		// Fraction of logs added, capped at 1.
		var f = Mathf.Clamp01( (float) timesTriggered / LogsToEnable);
		
		// Fire1 has a floor of 0.4 and reaches 0.6 of its initial rate plus 0.4. With LogsToEnable
		// 3, the first log gives 0.2 × initial + 0.4.
		Fire1.emissionRate  = f * fireInitial1* 0.6f + 0.4f;
		Fire2.emissionRate = f * fireInitial2;
    }
}
