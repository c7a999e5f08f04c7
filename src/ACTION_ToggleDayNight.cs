using UnityEngine;

// Toggle the day night state of dinosaurs.
public class ACTION_ToggleDayNight : ActionEvent {

	public override void OnEvent ()	{
		var data = FindObjectOfType<PersistentData>();
		data.FlipDayNight();
	}
}
