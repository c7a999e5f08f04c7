/*
 * Marks a camera target area as an action panel and works out its flow type. At wake, a non-main
 * panel gets a generated navigation overlay child whose camera action aims back at this area.
 * ExternalActivate sends the trigger's event, and SendEventEnabled reports TriggerOnObjectCreate.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[RequireComponent(typeof(SCR_CameraTargetArea))]
public class SCR_ActionPanelData : Trigger, IExternalActivatable, IFlowData {
    public const string ElementPrefab = "Prefab_ActionPanelElement";
    const string NavigationOverlayPrefab = "Prefab_NavigationOverlay";

    public List<ActionPanelDataInternal> Data;
    [Header("Used as 'cookie cutter' to make the list of icons.")]
    public ActionPanelElement CustomPanelElement;
    public bool ShowHideArrow;
    [Header("Set to trigger actions underneath when item is dragged into play area.")]
    public bool TriggerOnObjectCreate;

    [HideInInspector]
    public bool createNavigationOverlay = true;

    private bool hasChecked;
    private bool isMain;
    private bool navigationTargetsExist;

    public bool requireDrag = true;

    /// <summary>
    /// The scene lookups run only on first access and the result is cached. On the main target, the
    /// flow type is MainTargetAreaActionPanel when more than two camera target areas exist, and
    /// ExitToIntro otherwise. Any other panel gets ActionPanel.
    /// </summary>
    public FlowType FlowType {
        get {
            if (!hasChecked) {
                hasChecked = true;
                var data = FindObjectOfType<SetupData>();
                if (this.gameObject == data.CameraTargetMain.gameObject) {
                    isMain = true;
                }

                if (GameObject.FindObjectsOfType<SCR_CameraTargetArea>().Length > 2) {
                    navigationTargetsExist = true;
                }
            }

            if (isMain) {
                if (navigationTargetsExist) {
                    return FlowType.MainTargetAreaActionPanel;
                }
                return FlowType.ExitToIntro;
            } else {
                return FlowType.ActionPanel;
            }
        }
    }

    public void Awake() {
        // While the static overrideDestroy is set, each panel removes itself at wake before doing
        // any setup.
        if (overrideDestroy) {
            GameObject.Destroy(this);
            return;
        }

        //Don't make an overlay for main (well not until we make an arrow to get back).
        if (GetComponent<SCR_CameraTargetArea>() == GameObject.FindObjectOfType<SetupData>().CameraTargetMain) {
            createNavigationOverlay = false;
        }

        // A custom element that is the default prefab itself is cleared.
        if (CustomPanelElement != null && CustomPanelElement.name == ElementPrefab) {
            CustomPanelElement = null;
        }


        if (createNavigationOverlay) {
            var prefab = Resources.Load(NavigationOverlayPrefab);
            var obj = GameObject.Instantiate(prefab) as GameObject;
            // The overlay is parented here and reset to zero locally so it sits on this area.
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector2.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.name = prefab.name + " (Generated)";
            obj.GetComponent<ACTION_SetCameraTarget>().TargetArea = GetComponent<SCR_CameraTargetArea>();
        }
    }

    public override bool SendEventEnabled() {
        return TriggerOnObjectCreate;
    }

    public void ExternalActivate() {
        SendEvent();
    }
    public static bool overrideDestroy = false;
}
