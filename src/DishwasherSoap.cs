/*
 * After the base release logic, a successful snap sets doSparkle, which DishwasherDoor reads when
 * a wash ends, and sends the soap home.
 */
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class DishwasherSoap : GameObjectInteractWithSpecificObjects {

	public bool doSparkle;

	protected override void ObjectReleased() {
		base.ObjectReleased ();
		if (objectIsSnapped) {
			doSparkle = true;
			ReturnToHome ();
		}
	}
}
