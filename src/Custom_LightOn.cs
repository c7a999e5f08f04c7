using UnityEngine;

/// <summary>
/// Each event switches the light between its off and on intensities, starting from on, so the first
/// event dims it to lightIntensityOff.
/// </summary>
public class Custom_LightOn : ActionEvent
{
    public Light directionalLight;
    public float lightIntensityOn = 0.5f;
    public float lightIntensityOff = 0.2f;

    private bool isOn = true;

    public override void OnEvent()
    {
        if (directionalLight != null)
        {
            if (isOn)
            {
                directionalLight.intensity = lightIntensityOff;
            }
            else
            {
                directionalLight.intensity = lightIntensityOn;
            }
            // Flips only when a light is assigned, so a missing light doesn't shift the sequence.
            isOn = !isOn;
        }
    }
}
