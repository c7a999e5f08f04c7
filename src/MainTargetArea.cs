/*
 * Hides the plus button when the scene has no action panel.
 */
using UnityEngine;

public class MainTargetArea : MonoBehaviour {
    public GameObject Plus;
    public GameObject Minus;

    void Start() {
        if (GameObject.FindObjectOfType<SCR_ActionPanelData>() == null) {
            Plus.SetActive(false);
        }
    }
}
