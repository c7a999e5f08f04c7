/*
 * Each physics step, puts this object at the plus object's local position while plus is hidden,
 * otherwise at its own starting position.
 */
using UnityEngine;

public class MinusButtonFlow : MonoBehaviour {
    public GameObject Plus;
    private Vector3 localPosition;

    public void Awake() {
        localPosition = transform.localPosition;
    }
    public void FixedUpdate() {
        if (Plus.activeInHierarchy) {
            transform.localPosition = localPosition;
        } else {
            transform.localPosition = Plus.transform.localPosition;
        }
    }
}
