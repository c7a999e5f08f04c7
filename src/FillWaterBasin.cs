/*
 * A tap toggles a faucet. When on, the faucet particles play and the water sprite is raised one
 * step every 3 seconds until its y scale passes 0.6. When off, the particles stop and the water is
 * lowered by the same steps back to the scale recorded in Start.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class FillWaterBasin : MonoBehaviour {

	public ParticleSystem waterFaucet;

	/// <summary>
	/// Distance the sprite moves per step; waterScale is the y scale added or removed per step.
	/// </summary>
	public float waterIncrement = .2f;
	public float waterScale = .2f;

	public SpriteRenderer tapWater;

	private bool fillWater;
	/// <summary>
	/// Cleared when the 0.6 limit is passed. Each "on" tap sets it again, so filling resumes from
	/// the current level.
	/// </summary>
	private bool fillWaterBasin;
	private float waterTimer;

	/// <summary>
	/// An "on" tap does not clear this flag, so an unfinished drain keeps stepping down while
	/// filling steps up.
	/// </summary>
	private bool drainWater;
	
	private Vector3 originalScale;

	void Start () {
		fillWater = false;
		fillWaterBasin = false;
		drainWater = false;
		originalScale = tapWater.transform.localScale;
	}

	void OnEnable() {
		if (GetComponent<TapGesture>() != null){
			GetComponent<TapGesture>().Tapped += TappedHandler;
		}
	}

	private void OnDisable() {
		if (GetComponent<TapGesture>() != null) {
			GetComponent<TapGesture>().Tapped -= TappedHandler;
		}
	}

	void TappedHandler (object sender, System.EventArgs e) {
		fillWater = !fillWater;
		
		if(fillWater){
			// Restarting the timer makes the first step come 3 seconds after the tap rather than
			// right away.
			waterTimer = Time.time;
			fillWaterBasin = true;
			waterFaucet.Play();
		}else{
			waterTimer = Time.time;
			waterFaucet.Stop();
			drainWater = true;
		}
	}

	// Update is called once per frame
	void Update () {

		if(fillWater && fillWaterBasin){
			if((Time.time - waterTimer) >= 3.0f)
			{
				waterTimer = Time.time;
				tapWater.transform.localScale = new Vector3(tapWater.transform.localScale.x,tapWater.transform.localScale.y + waterScale,tapWater.transform.localScale.z);
				tapWater.transform.position = new Vector3(tapWater.transform.position.x,tapWater.transform.position.y + waterIncrement,tapWater.transform.position.z);
			
				if(tapWater.transform.localScale.y > .6f)
				{
					fillWaterBasin = false;
				}
			
			}
		}
		
		if(drainWater)
		{
			// Steps continue while the level is at or above the starting scale. The else-if ends
			// draining on any frame where the 3-second gate is not met and the level is at or
			// below that scale.
			if((Time.time - waterTimer) >= 3.0f && tapWater.transform.localScale.y >= originalScale.y)
			{
				waterTimer = Time.time;
				tapWater.transform.localScale = new Vector3(tapWater.transform.localScale.x,tapWater.transform.localScale.y - waterScale,tapWater.transform.localScale.z);
				tapWater.transform.position = new Vector3(tapWater.transform.position.x,tapWater.transform.position.y - waterIncrement,tapWater.transform.position.z);
			}else if(tapWater.transform.localScale.y <= originalScale.y){
				drainWater = false;
			}
		}
	}
}
