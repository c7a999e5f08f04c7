/*
 * Extends the time-of-day controller to set three items from the saved data: the tent top follows
 * tentTopOn, and the house lights depend on whether it is day or night. Items without a
 * TimeOfDayLIstener are skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class GerTimeOfDay : TimeOfDay {

    public GameObject tentTop;

    public GameObject whiteLightOnHouse;

    public GameObject interiorLightOnHouse;


	//---------------------> animate Special items ----->
    protected override void updateSpecialItems ()
	{
		TimeOfDayLIstener tentState = tentTop.GetComponent<TimeOfDayLIstener> ();
		if (tentState != null) {
			tentState.updateWithDataOnOff (timeData.data.tentTopOn);
		}
			

		TimeOfDayLIstener whiteLight = whiteLightOnHouse.GetComponent<TimeOfDayLIstener> ();

		if (whiteLight != null) {
			// By day the white light is on and the interior light off; at night the interior light
			// follows interiorLightOn and the white light takes the opposite value.
			if (dayTime) {
				whiteLight.updateWithDataOnOff (true);
			} else {

				//---------> for white light you need to invert the light
				whiteLight.updateWithDataOnOff (!timeData.data.interiorLightOn);
			}
		}

		TimeOfDayLIstener interiorLight = interiorLightOnHouse.GetComponent<TimeOfDayLIstener> ();

		if (interiorLight != null) {

			if (!dayTime) {
				interiorLight.updateWithDataOnOff (timeData.data.interiorLightOn);
			} else {
				interiorLight.updateWithDataOnOff (false);
			}

		}
	}
}
