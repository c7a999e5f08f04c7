/*
 * Gives a camera target area the navigation overlay flow type and shows every NavigationOverlay in
 * the scene while the camera is on it. Awake turns off border generation and wires the area's
 * enter and exit to Show and Hide on all overlays.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(SCR_CameraTargetArea))]
public class SCR_NavigationOverlayData : MonoBehaviour, IFlowData {

    public FlowType FlowType {
        get {
            return FlowType.NavigationOverlay;
        }
    }

    public void Awake() {
        GetComponent<SCR_CameraTargetArea>().GenerateBorders = false;
        GetComponent<SCR_CameraTargetArea>().OnEnter = OnEnter;
        GetComponent<SCR_CameraTargetArea>().OnExit = OnExit;
    }

    public void OnEnter() {
        var all = GameObject.FindObjectsOfType<NavigationOverlay>();
        foreach (var a in all) {
            a.Show();
        }
    }
    public void OnExit() {
        var all = GameObject.FindObjectsOfType<NavigationOverlay>();
        foreach (var a in all) {
            a.Hide();
        }
    }
}
