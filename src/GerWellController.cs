/*
 * Ties the well's water particles to its Animator's base layer. The particles stop while the
 * current state carries the state1 tag and play during the transition from FillState1 to
 * ReleaseWater; if the particle system is missing, that transition only logs.
 */
using UnityEngine;

public class GerWellController : MonoBehaviour {

    public GameObject tap;
    public ParticleSystem waterPS;

    private Animator animator;

	const string finalState = "finalState";
	const string midState = "state1";
	// Use this for initialization
	void Awake ()
	{
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {

		if(animator)
		{
			if(animator.GetCurrentAnimatorStateInfo(0).IsTag(midState))
			{
				if(waterPS != null)
				{
					waterPS.Stop();
				}
				
				
			}
			
			
			if(animator.IsInTransition(0))
			{
				
				if(animator.GetAnimatorTransitionInfo(0).IsName("Base Layer.FillState1 -> Base Layer.ReleaseWater"))
				{
					if(waterPS !=null)
					{
                        waterPS.Play();
                    }else{
						Debug.Log(" water particle system not found");
					}
				}
			}
		}
		
	}
}
