/*
 * On its event, slides this object along its local x axis in steps of speed, waiting wait seconds
 * between steps, until distance has been covered in total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Custom_Mouse : ActionEvent
{
    public float speed = 0.001f;
    public float distance = 50f;
    public float wait = 0.04f;

    public override void OnEvent() {
        StartCoroutine(run());
    }


    private IEnumerator run() {
        float d = 0f;
        while (d < this.distance) {
            this.transform.Translate(new Vector3(this.speed, 0f, 0f));
            yield return new WaitForSeconds(this.wait);
            // The defaults give 50 / 0.001 = 50,000 steps, each at least 0.04 s apart.
            d += this.speed;
        }
    }

}
