using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody2D))]
public class Custom_Thruster : MonoBehaviour
{
    public Vector2 LocalPosition;
    public Vector2 ThrustForce;
    public float TotalTime;

    //WARNING: this thruster assumes FixedupdateCorout runs at the same speed as Update, a minor assumption
    IEnumerator Start()
    {
        float t = 1;

        while (t > 0)
        {
            GetComponent<Rigidbody2D>().AddForceAtPosition(ThrustForce * Time.fixedDeltaTime, transform.TransformPoint(LocalPosition));
            t -= Time.fixedDeltaTime / TotalTime;
            yield return new WaitForFixedUpdate();
        }

        Destroy(this);
    }
}
