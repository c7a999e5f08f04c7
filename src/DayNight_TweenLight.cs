/*
 * Drives a spawned light between two reference lights over the day/night cycle. Start disables
 * DayLight and NightLight, so they only act as endpoint templates. It then instantiates a light
 * prefab from Resources at this object's pose under this object's parent and copies the day
 * light's type. Each tick interpolates the spawned light's transform, intensity, color, range and
 * spot angle from the day values at full light to the night values at zero light.
 */
using UnityEngine;
using GlobalsExtensions;

public class DayNight_TweenLight : DayNightObject 
{
	private const string PrefabName = "Prefab_Light";

    public Light DayLight;
    public Light NightLight;
	private Light light;

    public override void Start()
    {
        base.Start();
        DayLight.enabled = false;
        NightLight.enabled = false;
		var prefab = Instantiate(Resources.Load(PrefabName), transform.position, transform.rotation) as GameObject;
		prefab.transform.parent = transform.parent;

		light = prefab.GetComponent<Light>();

		light.type = DayLight.type;
    }
	
    protected override void DayNightCycleTick(float lightAmount, float t)
    {
        lightAmount = 1 - lightAmount;
		light.transform.position = Vector3.Lerp(DayLight.transform.position, NightLight.transform.position, lightAmount);
		light.transform.rotation = Quaternion.Lerp(DayLight.transform.rotation, NightLight.transform.rotation, lightAmount);
		light.transform.localScale = Vector3.Lerp(DayLight.transform.localScale, NightLight.transform.localScale, lightAmount);
        light.intensity = Mathf.Lerp(DayLight.intensity, NightLight.intensity, lightAmount);
        light.color = Color.Lerp(DayLight.color, NightLight.color, lightAmount);
        light.range = Mathf.Lerp(DayLight.range, NightLight.range, lightAmount);
        light.spotAngle = Mathf.Lerp(DayLight.spotAngle, NightLight.spotAngle, lightAmount);
    }
}
