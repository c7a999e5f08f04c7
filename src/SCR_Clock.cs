/*
 * Turns the hour and minute hands clockwise to show UTC time shifted by OffsetFromUTC hours.
 */
using UnityEngine;

public class SCR_Clock : MonoBehaviour
{
    public int OffsetFromUTC;
    public GameObject HourHand;
    public GameObject MinuteHand;

    private void Update()
    {
        var now = System.DateTime.UtcNow;
        
        // Minutes move the hour hand smoothly. Hours above 12 simply go past a full turn, for
        // example 15:30 gives −465°, which equals −105°.
        HourHand.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ((now.Hour + OffsetFromUTC + now.Minute / 60.0f) / 12.0f) * -360.0f));
        MinuteHand.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (now.Minute / 60.0f) * -360.0f));
    }
}
