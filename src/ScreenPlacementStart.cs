/*
 * Pins the object to a screen position every frame, in edit mode too. This stops once the first
 * press gesture sets isMoving, and the object is then left where it is.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenPlacementStart : MonoBehaviour {

    public ScreenPosition position;
    public Vector2 pixelOffset;

    public bool isMoving;

    // Use this for initialization
    protected virtual void Start () {

        transform.ScreenPlacement (position, pixelOffset);
        GetComponent<TouchScript.Gestures.PressGesture> ().Pressed += pressedHandler;
	}

    // Update is called once per frame
    protected virtual void Update() {
        if (!isMoving)
        {
            transform.ScreenPlacement (position, pixelOffset);
        }
	}

    private void pressedHandler(object sender, System.EventArgs eventArgs)
    {
        isMoving = true;
    }
}
