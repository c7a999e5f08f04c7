/*
 * Shows one HUD button area at a time, chosen from the flow type of the camera's current target.
 * Awake gathers the six areas, Start hides them all and ties the Holder's visibility to
 * ButtonAnimate, and Update checks the target each frame. When the flow type changes, each active
 * area gets its OnExit call and a fade-out component. Then the area matching the new type is
 * activated and gets OnEnter.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlowButtons : MonoBehaviour {
    public Camera HudCamera;
    public CameraManager CameraManager;
    public GameObject Holder;
    public SCR_AnimateNumber ButtonAnimate;

    List<FlowAreaData> all = new List<FlowAreaData>();
    public FlowAreaData MainTargetArea;
    public FlowAreaData NavigationOverlay;
    public FlowAreaData ActionPanel;
    public FlowAreaData MainTargetAreaActionPanel;
    public FlowAreaData Peek;
    public FlowAreaData ExitToIntro;

    public void Awake() {
        all.Add(MainTargetArea); all.Add(NavigationOverlay); all.Add(ActionPanel);
        all.Add(MainTargetAreaActionPanel); all.Add(Peek); all.Add(ExitToIntro);
    }
    public void Start() {
        // The Holder is hidden while ButtonAnimate rests at its maximum and shown again as soon as
        // it starts moving back.
        ButtonAnimate.ReachMax = () => {
            Holder.gameObject.SetActive(false);
        };
        ButtonAnimate.MoveFromMax = () => {
            Holder.gameObject.SetActive(true);
        };
        all.ForEach(a => a.gameObject.SetActive(false));
    }

    private FlowType previous;
    private FlowType current;
    public void Update() {
        if (CameraManager.Target == null) {
            return;
        }

        // A target with no flow data counts as the main target area.
        if (CameraManager.Target.Data == null) {
            current = FlowType.MainTargetArea;
        } else {
            current = CameraManager.Target.Data.FlowType;
        }

        // Comparing with the stored type means the switch work runs once per change, not every
        // frame.
        if (current != previous) {
            previous = current;
            foreach (var data in all) {
                if (data.gameObject.activeSelf) {
                    if (data.OnExit != null) {
                        data.OnExit();
                    }
                    data.gameObject.AddComponent<SCR_DisableWithFadeOut>();
                }
            }

            FlowAreaData b = null;
            switch (current) {
                case FlowType.ActionPanel: b = ActionPanel; break;
                case FlowType.NavigationOverlay: b = NavigationOverlay; break;
                case FlowType.MainTargetArea: b = MainTargetArea; break;
                case FlowType.MainTargetAreaActionPanel: b = MainTargetAreaActionPanel; break;
                case FlowType.Peek: b = Peek; break;
                case FlowType.ExitToIntro: b = ExitToIntro; break;
            }
            b.gameObject.SetActive(true);
            if (b.OnEnter != null) {
                b.OnEnter();
            }

            System.GC.Collect();
        }
    }
}
