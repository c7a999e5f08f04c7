/*
 * Lightens a cloth's gray material one step per tap until it turns white, and plays a water drip
 * effect on each tap while canStartDrying is true. Awake applies the starting gray. OnEnable and
 * OnDisable attach and detach the tap handler on a TapGesture on the same object.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class AdobeLaundryCloseupDrying : MonoBehaviour {

	public float lightenFactorPerTap = 0.05f;

	public Color startColor = new Color(.6f, .6f, .6f, 1.0f);

	public ParticleSystem waterDripPS;

	public bool canStartDrying = false;

	public Renderer cloth;

	void Awake () {

		if (cloth != null) 
		{
			cloth.material.color = startColor;
		}
		else
		{
			Debug.Log(" cloth renderer is either disabled or missing");
		}
		
	}

	
	 void OnEnable() {
	 	if (GetComponent<TapGesture>())
		{
			GetComponent<TapGesture>().Tapped += tapHandler;
		}
	 	
	}
	
	 void OnDisable() {

		if (GetComponent<TapGesture>())
		{
			GetComponent<TapGesture>().Tapped -= tapHandler;
		}
	}
	 
	 void tapHandler (object sender, System.EventArgs e) {
	 	if (cloth != null) 
		{
			// startColor.r is changed in place and used as the gray level for all three channels.
			// With the defaults it goes 0.6, 0.65, 0.7 and so on, and the cloth becomes pure white
			// once the value is no longer below 1.0.
			startColor.r += lightenFactorPerTap;

			if( startColor.r < 1.0f)
			{
				Color color = new Color (startColor.r, startColor.r, startColor.r, 1.0f);
				print("new  c" + color );
				cloth.material.color = color;
			}
			else
			{
				cloth.material.color = Color.white;
				// Once white, drying is switched off, so the drip below does not play on this tap.
				canStartDrying = false;
			}
			
		}else{
			Debug.Log(" renderer is NULL ");
		}
		
		if(waterDripPS != null && canStartDrying)
		{
			waterDripPS.Play();
		}
	 	
	 }
}
