/*
 * At wake, scales the object to 0.8 on iPad and 1.2 on iPhone; other device types keep their
 * scale.
 */
using UnityEngine;

public class ScalePlusMinusButtons : MonoBehaviour {

    public void Awake() {
        if (Globals.GetIOSType() == IOSType.iPad) {
            transform.localScale = new Vector3(.8f, .8f, 1);
        } else if (Globals.GetIOSType() == IOSType.iPhone) {
            transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }
    }
}
