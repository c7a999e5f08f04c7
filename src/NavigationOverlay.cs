/*
 * Switches the overlay's input collider and graphic together. Both start off in Awake and change
 * only through Show and Hide.
 */
using UnityEngine;

public class NavigationOverlay : MonoBehaviour {

    public Collider2D Input;
    public GameObject Graphic;
    public SCR_AnimateNumber Fade;

    public void Awake() {
        Input.enabled = false;
        Graphic.SetActive(false);
    }

    public void Show() {
        Input.enabled = true;
        Graphic.SetActive(true);
    }
    public void Hide() {
        Input.enabled = false;
        Graphic.SetActive(false);
    }
}
