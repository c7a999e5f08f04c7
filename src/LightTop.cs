/*
 * At start, sets the rigidbody's fixedAngle and then clears it again.
 */
using UnityEngine;

public class LightTop : MonoBehaviour
{
    void Start()
    {
        GetComponent<Rigidbody2D>().fixedAngle = true;
        GetComponent<Rigidbody2D>().fixedAngle = false;
    }
}
