/*
 * On a pinch, zooming in moves the camera to the action panel nearest the pinch point, and zooming
 * out returns it to the main target area.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InteractObject))]
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(SCR_IsForeground))]
public class GotoNearestNavigationOverlay : MonoBehaviour, IOnPinchZoom {

    public CameraManager Manager;
    public SetupData SetupData;

    public void Awake() {
        GetComponent<Collider2D>().isTrigger = true;
    }
    public void Start() {
        GetComponent<Collider2D>().enabled = true;
    }

    public void OnPinchZoom(PinchZoomData data) {
        SCR_ActionPanelData[] all = GameObject.FindObjectsOfType<SCR_ActionPanelData>();
        // The pinch's screen point is turned into world space with the camera manager's camera so
        // it can be compared with panel positions.
        Vector2 point = Manager.GetComponent<Camera>().ScreenToWorldPoint(data.Screen);
        SCR_ActionPanelData closest = null;
        float closestDist = 0f;
        foreach (var old in all) {
            var dist = (((Vector2)old.transform.position) - point).magnitude;
            // Because the test is strict, the first panel found wins a tie. With no panels,
            // closest stays null and zooming in does nothing.
            if (closest == null || dist < closestDist) {
                closestDist = dist;
                closest = old;
            }
        }

        if (data.IsZoomIn) {
            if (closest != null) {
                Manager.SetTarget(closest.GetComponent<SCR_CameraTargetArea>());
            }
        } else {
            if (Manager.Target != SetupData.CameraTargetMain) {
                Manager.SetTarget(SetupData.CameraTargetMain);
            }
        }
    }
}
