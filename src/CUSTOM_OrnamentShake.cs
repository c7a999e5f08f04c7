/*
 * Periodically applies torque to a Rigidbody2D so it sways. Every 2 to 5 seconds, if the body is
 * nearly still, it applies 100 units of torque in the direction it is already turning, or in a
 * random direction when it is not turning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CUSTOM_OrnamentShake : MonoBehaviour
{
    public IEnumerator Start()
    {
        while(true)
        {
            // The force starts in the range -50 to 50, and because its magnitude is always under
            // 100, the clamp below turns it into exactly plus or minus 100.
            float force = (UnityEngine.Random.value - 0.5f) * 2.0f * 50;
            if (this.GetComponent<Rigidbody2D>().angularVelocity != 0)
            {
                force = Mathf.Abs(force) * Mathf.Sign(this.GetComponent<Rigidbody2D>().angularVelocity);
            }
            if (Mathf.Abs(force) < 100)
            {
                force = 100 * Mathf.Sign(force);
            }

            // Torque is skipped while the body still turns at 2 or more, so swings are not pushed
            // further.
            if (Mathf.Abs(this.GetComponent<Rigidbody2D>().angularVelocity) < 2.0)
            {
                this.GetComponent<Rigidbody2D>().AddTorque(force);
            }
            yield return new WaitForSeconds(2.0f + UnityEngine.Random.value * 3.0f);
        }

    }
}
