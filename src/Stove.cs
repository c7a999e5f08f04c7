/*
 * Counts firewood moved into the stove. Each MoveFireWood call adds one piece and can swap the
 * original log for its in-stove copy. At MAX_FIREWOOD pieces, a 5-second timer switches the fire
 * to high. At firewoodInStove.Length pieces, a 15-second timer calls ResetStove, which restores
 * the original logs and drops the fire back to low.
 */
using UnityEngine;

public class Stove : MonoBehaviour
{
	public ParticleSystem smoke;
	public ParticleSystem boilSystem;
	
	public Firewood[] originalFirewood;
	public GameObject[] firewoodInStove;
	
	private float firewoodTimer;
	private float resetTimer;
	
	private int numOfFirewoodInStove;
	private int MAX_FIREWOOD = 3;
	
	public bool isFireOnHigh;
	
	private void Awake()
	{
		firewoodTimer = 0;
		
		for (int i=0;i<firewoodInStove.Length;++i){
			firewoodInStove[i].GetComponent<Renderer>().enabled = false;
			firewoodInStove[i].GetComponent<Collider>().enabled = false;
		}
	}
	
	private void Start()
	{
		smoke.Play ();
	}
	
	private void FixedUpdate()
	{
		if(firewoodTimer > 0)
		{
			float time = Time.time - firewoodTimer;
			
			// This needs a FixedUpdate to land inside the 0.05-second window. firewoodTimer is not
			// cleared, so more than one step in the window just repeats the same change.
			if (time > 5.0f && time < 5.05f)
			{
				ChangeFlame(true);
			}
		}
		if(resetTimer > 0)
		{
			float timer = Time.time - resetTimer;
			
			// ResetStove does not clear resetTimer; the upper bound is what stops it from firing
			// again.
			if (timer > 15.0f && timer < 15.05f)
			{
				ResetStove();
			}
		}
	}
	
	public void MoveFireWood(int firewoodID, bool moveToStove)
	{
		
		print (" MOVE FIREWOOD");
		
		// The piece is counted even when moveToStove is false.
		numOfFirewoodInStove ++;
		
		if (moveToStove){
			originalFirewood[firewoodID].GetComponent<Renderer>().enabled = false;
			originalFirewood[firewoodID].GetComponent<Collider>().enabled = false;
			firewoodInStove[firewoodID].GetComponent<Renderer>().enabled = true;
			firewoodInStove[firewoodID].GetComponent<Collider>().enabled = true;
		}
		
		if (numOfFirewoodInStove == MAX_FIREWOOD)
		{
			firewoodTimer = Time.time;
		}
		 
		 else if (numOfFirewoodInStove >= firewoodInStove.Length)
		{
			resetTimer = Time.time;
		}
	}
	
	
	private void ChangeFlame(bool changeToLarge)
	{
		// The in-stove logs are hidden on both high and low fire.
		for(int i = 0;i < firewoodInStove.Length;++i)
		{
			firewoodInStove[i].GetComponent<Renderer>().enabled = false;
		}
		
		if(changeToLarge)
		{
			isFireOnHigh = true;
			smoke.startSize = 3.0f;
		}else{
			isFireOnHigh = false;
			smoke.startSize = 1f;
		}
		
		
		
	}
	
	private void BoilWater()
	{
		
	}
	
	public void ResetStove()
	{
		numOfFirewoodInStove = 0;
		firewoodTimer = 0;
		isFireOnHigh = false;
		
		// firewoodInStove is indexed with originalFirewood's indexes, so it must be at least as
		// long.
		for(int i = 0;i < originalFirewood.Length;++i)
		{
			originalFirewood[i].GetComponent<Renderer>().enabled = true;
			originalFirewood[i].GetComponent<Collider>().enabled = true;
			originalFirewood[i].ResetFirewood();
			
			firewoodInStove[i].GetComponent<Renderer>().enabled = false;
			firewoodInStove[i].GetComponent<Collider>().enabled = false;
		}
		
		ChangeFlame(false);
		
		
	}
	
}
