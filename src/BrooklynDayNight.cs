/*
 * Switches an outdoor light and two groups of child renderers between day and night on each tap,
 * and stores the choice in the shared TimeOfDayData with a changed flag. Awake saves the light's
 * starting values as the day settings. Start then reads the stored flag and applies it.
 */
using UnityEngine;
using TouchScript.Gestures;

public class BrooklynDayNight : MonoBehaviour {

	public TimeOfDayData timeData;

	public bool dayTime = true;

	public GameObject dayParent;

	public GameObject nightParent;

	public Light outdoorLight;

	public float nightIntensity;

	public float nightRange;

	public float nightSpotAngle;

	private float intesity;

	private float range;

	private float spotAngle;

	// Use this for initialization

	void Awake () 
	{
		// These are the day values setLighting restores; they must be read before any night values
		// are applied.
		intesity = outdoorLight.intensity;
		range = outdoorLight.range;
		spotAngle = outdoorLight.spotAngle;
	}
	// Use this for initialization
	void Start () 
	{
		// Any inspector-assigned timeData is replaced by the component on this object, so the
		// object must carry TimeOfDayData.
		timeData = GetComponent<TimeOfDayData>();
		dayTime = timeData.data.isDayTime;
		setLighting ();
		
	}

	protected virtual void OnEnable()
	{
	  GetComponent<TapGesture>().Tapped += lightHandler;
	}
	
	void OnDisable()
	{
		GetComponent<TapGesture>().Tapped -= lightHandler;
	}

	protected virtual void lightHandler(object sender, System.EventArgs e)
	{
		dayTime = !dayTime;
		timeData.data.isDayTime = dayTime;
		// Only set here, never cleared, so whatever reads the shared data must reset it.
		timeData.data.timeOfDayChanged = true;
		setLighting ();
	}

	private void setLighting()
	{
		if (dayTime)
		{
			outdoorLight.intensity = intesity;
			outdoorLight.range = range;
			outdoorLight.spotAngle = spotAngle;
			SwapGraphics (dayParent, nightParent, true);
		}
		else
		{
			outdoorLight.intensity = nightIntensity;
			outdoorLight.range = nightRange;
			outdoorLight.spotAngle = nightSpotAngle;
			SwapGraphics (dayParent, nightParent, false);
		}
	}
	
	private void SwapGraphics(GameObject day, GameObject night, bool dayTime)
	{
		// Each direct child of dayParent is shown when dayTime is true and each child of
		// nightParent when false; every child needs a Renderer.
		foreach (Transform child in dayParent.transform) {
			child.gameObject.GetComponent<Renderer>().enabled = dayTime;
		}
		
		foreach (Transform child in nightParent.transform) {
			child.gameObject.GetComponent<Renderer>().enabled = !dayTime;
		}
	}
	
	public TimeData GetTimeOfDayData()
	{
		return timeData.data;
	}
}
