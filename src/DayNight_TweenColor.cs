/*
 * Tints the required SpriteRenderer from DayColor at full light to NightColor at zero light on
 * each day/night cycle tick, fetching the renderer on every tick.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class DayNight_TweenColor : DayNightObject 
{
    public Color DayColor            = new Color(1f, 1f, 1f);
    public Color NightColor			 = new Color(0.6f, 0.8f, 0.95f);

    protected override void DayNightCycleTick(float lightAmount, float t)
    {
        lightAmount = 1 - lightAmount;
		GetComponent<SpriteRenderer>().color = Color.Lerp(DayColor, NightColor, lightAmount);
    }
}
