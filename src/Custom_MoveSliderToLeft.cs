/*
 * Moves slider elements to a given x. A single one goes exactly there, or all of them are spaced
 * one unit apart starting at that x.
 */
using UnityEngine;

public class Custom_MoveSliderToLeft : ActionEvent
{
	public float leftEdgeOfScreen;
	public bool singleSlider = true;
	
	
	public override void OnEvent()
	{
		
		if (singleSlider)
		{
			
			// With several elements present, which one is found first is not controlled here.
			RevealSliderElement singleElement = FindObjectOfType<RevealSliderElement>();
			GameObject obj = singleElement != null ? singleElement.gameObject : null;
			
			if(obj != null)
			{
				obj.transform.position = new Vector3(leftEdgeOfScreen, obj.transform.position.y, obj.transform.position.z);
			}
			
		}
		
		else
		{
		
	
		RevealSliderElement[] slider = FindObjectsOfType<RevealSliderElement>();


		
		if(slider != null)
		{
			for (int i = 0; i<slider.Length; i++)
			{
				// Element i goes to leftEdgeOfScreen + i. With -5, three elements land at -5, -4
				// and -3, in the order FindObjectsOfType returns them.
				slider[i].transform.position = new Vector3(leftEdgeOfScreen + i , slider[i].transform.position.y, slider[i].transform.position.z);
		
			}
		}
		}
	}
	
	

}
