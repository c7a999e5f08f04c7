/*
 * Switches the scene between day and night on tap. The state lives in TimeOfDayData's data and is
 * read back by ChangeTimeOfDay. That method pairs each day object with its night counterpart by
 * enabling one renderer and disabling the other, and swaps the outdoor light's values. FixedUpdate
 * sets isCutaway from whether the slider has passed the switch, and at night keeps the cutaway on
 * its night graphics.
 */
using UnityEngine;
using TouchScript.Gestures;

public class TimeOfDay_old : MonoBehaviour {

	public TimeOfDayData timeData;
	public bool dayTime = true;
	public bool isCutaway;

	public Light outdoorLight;
	public GameObject slider;
	public BoxCollider turnSwitch;
	public GameObject daySky;
	public GameObject nightSky;
	public GameObject nightSky2;

	public GameObject door;
	public Sprite dayDoor;
	public Sprite nightDoor;

	public GameObject dayTent;
	public GameObject nightTent;
	public GameObject glowingTent;

	public GameObject cutawayTent;
	public GameObject nightCutawayTent;
	public GameObject glowingCutaway;

	public GameObject dayCutaway;
	public GameObject nightCutaway;

	public GameObject dayTentTop;
	public GameObject nightTentTop;

	public GameObject moon;
	public GameObject sun;

	public float nightIntensity = 5.6f;
	public float nightRange = 35;
	public float nightSpotAngle = 100;
	float outdoorIntesity;
	float outdoorRange;
	float outdoorSpotAngle;
	
	SpriteRenderer doorRender;

	void Awake () {

		// These are captured once, before any change, so switching back to day restores the
		// scene's own light values.
		outdoorIntesity = outdoorLight.intensity;
		outdoorRange = outdoorLight.range;
		outdoorSpotAngle = outdoorLight.spotAngle;

		doorRender = door.GetComponent<Renderer>() as SpriteRenderer;
		// This replaces the public field with the component on the same object.
		timeData = GetComponent<TimeOfDayData>();
		
	}
	
	void Start(){
		// Start applies the stored state, so the scene opens in whatever isDayTime holds, not the
		// inspector's dayTime.
		ChangeTimeOfDay();
	}

	void FixedUpdate(){
		// The view counts as a cutaway while the slider's x is to the right of the switch.
		if(slider.transform.position.x > turnSwitch.transform.position.x)
		{
			isCutaway = true;
			if(dayTime == false)
			{
				SwapGraphics(dayCutaway,nightCutaway,dayTime);
				SwapGraphics(cutawayTent,nightCutawayTent,dayTime);
			}
			
		}else{
			isCutaway = false;
		}
	}
	

	protected virtual void OnEnable() {
		GetComponent<TapGesture>().Tapped += lightHandler;
	}

	private void OnDisable() {
		GetComponent<TapGesture>().Tapped -= lightHandler;
	}

	void SwapGraphics(GameObject day, GameObject night, bool dayTime)
	{
		if(dayTime)
		{
			day.GetComponent<Renderer>().enabled = true;
			night.GetComponent<Renderer>().enabled = false;
		}else{
			day.GetComponent<Renderer>().enabled = false;
			night.GetComponent<Renderer>().enabled = true;
		}


	}

	protected virtual void lightHandler (object sender, System.EventArgs e) {
		dayTime = !dayTime;
		// timeOfDayChanged is raised here and nothing in this class clears it.
		timeData.data.isDayTime = dayTime;
		timeData.data.timeOfDayChanged = true;

		ChangeTimeOfDay();
		
	}

	void ChangeTimeOfDay()
	{
		// The data is the value that counts. The field is reloaded from it, which matters on the
		// call from Start.
		dayTime = timeData.data.isDayTime;
		
		SwapGraphics(daySky,nightSky,dayTime);
		SwapGraphics(sun,moon,dayTime);
		
		SwapGraphics(dayTent,nightTent,dayTime);
		SwapGraphics(dayCutaway,nightCutaway,dayTime);
		SwapGraphics(cutawayTent,nightCutawayTent,dayTime);
			
		// The tent top is shown only when tentTopOn; otherwise both versions are hidden.
		if(timeData.data.tentTopOn)
		{
			SwapGraphics(dayTentTop,nightTentTop,dayTime);
		}else{
			dayTentTop.GetComponent<Renderer>().enabled = false ;
			nightTentTop.GetComponent<Renderer>().enabled = false ;
		} 
		
		nightSky2.GetComponent<Renderer>().enabled = !dayTime;
		// The glowing tent is hidden first. At night with the interior light on, it comes back and
		// the plain night tent is hidden.
		glowingTent.GetComponent<Renderer>().enabled = false;
		
		if(dayTime)
		{
			outdoorLight.intensity = outdoorIntesity;
			outdoorLight.range = outdoorRange;
			outdoorLight.spotAngle = outdoorSpotAngle;
			
			doorRender.sprite = dayDoor;
			// At night, glowingCutaway is only turned on below; it is never turned off on that
			// path.
			glowingCutaway.GetComponent<Renderer>().enabled = false;
			
		}else{
			outdoorLight.intensity = nightIntensity;
			outdoorLight.range = nightRange;
			outdoorLight.spotAngle = nightSpotAngle;
			
			// CHANGE IF INTERIOR LIGHT ON
			if(timeData.data.interiorLightOn)
			{
				SwapGraphics(glowingTent,nightTent,true);
			}
			
			doorRender.sprite = nightDoor;
			
			// CHANGE IF INTERIOR LIGHT ON
			if(isCutaway && timeData.data.interiorLightOn ){
				SwapGraphics(glowingCutaway,cutawayTent,true);
			}
			
		}
		
	}
}
