/*
 * Sets the scene's ambient light to day or night at Start and toggles between them on each event.
 */
using UnityEngine;

public class CUSTOM_ToggleAmbientColor : ActionEvent
{
	
	public Color DayColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public Color NightColor = new Color(0.2f, 0.2f, 0.2f, 1.0f);
	
	public bool SetOnStart = true;
	
	
	public void Start()
	{
        if (SetOnStart)
        {
            RenderSettings.ambientLight = DayColor;
        }
        else
        {
            RenderSettings.ambientLight = NightColor;
        }
	}
	
	public override void OnEvent()
	{
		// Any ambient color other than NightColor, including one set elsewhere, switches to night.
		if (RenderSettings.ambientLight == NightColor)
		{
			
			RenderSettings.ambientLight = DayColor;
			
		}
		else
		{
			
			RenderSettings.ambientLight = NightColor;
		}
	
		
	}
}
