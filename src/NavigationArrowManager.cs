/*
 * Keeps the navigation arrows' open state. It resets to closed on entering its flow area and
 * closes again AutoReturn seconds after a press.
 */
using UnityEngine;

public class NavigationArrowManager : MonoBehaviour {

    public FlowAreaData Data;
    public NavigationArrowHolder Holder;
    public bool IsActive;
    public float AutoReturn = 4f;

    public void Awake() {
        if (GameObject.FindObjectsOfType<SCR_PeekAreaData>().Length == 0) {
            this.gameObject.SetActive(false);
        }

        Data.OnEnter = OnEnter;
    }
    public void OnEnter() {
        IsActive = false;
        Holder.Animate.Raw = 0f;
        Holder.UpdateGraphic();
    }

    private float lastActivateTime;
    public void Update() {
        // Pressed at fixed time 10 with AutoReturn 4, the arrows close on the first frame after
        // 14.
        if (IsActive && Time.fixedTime - lastActivateTime > AutoReturn) {
            IsActive = false;
        }
    }

    public void HolderPress() {
        IsActive = !IsActive;
        lastActivateTime = Time.fixedTime;
    }
}
