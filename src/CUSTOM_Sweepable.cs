/*
 * Lets a broom sweep this object. Each drag-over by the named broom makes the body dynamic. If the
 * broom also moves sideways fast enough, the object is pushed in that direction with a random
 * upward kick. If canLeaveSideScreen is set, after two seconds it stops colliding with the left
 * and right borders and records their x positions. Update then destroys the object once it passes
 * either border.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUSTOM_Sweepable : MonoBehaviour, IOnDragOver
{
    public string BroomName;

    private float boundaryRight;
    private float boundaryLeft;

    private int numSweeps = 0;
    private const int numSweepsDisapper = 2;
    public float broomVelThreshold;
    public bool canLeaveSideScreen;
    const float force = 100f;

    public void Start()
    {
        if (canLeaveSideScreen)
        {
            StartCoroutine("disableCollision");
        }
    }

    public void OnEnable()
    {
        if (canLeaveSideScreen)
        {
            StartCoroutine("disableCollision");
        }
    }

    IEnumerator disableCollision()
    {
         yield return new WaitForSeconds(2f);

         SCR_Border[] borders = FindObjectsOfType<SCR_Border>();

         foreach (SCR_Border border in borders)
         {
             if (border.BorderSide == BorderSide.Right || border.BorderSide == BorderSide.Left)
             {
                 Physics2D.IgnoreCollision(GetComponent<Collider2D>(), border.GetComponent<Collider2D>());

                 if (border.BorderSide == BorderSide.Right)
                 {
                     boundaryRight = border.gameObject.transform.position.x;
                 }
                 else
                 {
                     boundaryLeft = border.gameObject.transform.position.x;
                 }
             }
         }
    }

    public void Update()
    {
        float curPosX = gameObject.transform.position.x;

        // Zero stands for "not yet recorded", so nothing is destroyed until both borders have been
        // found.
        if (boundaryRight != 0f && boundaryLeft != 0f)
        {
            if (curPosX >= boundaryRight || curPosX <= boundaryLeft)
            {
                Destroy(gameObject);
            }

        }

    }

    public void OnDragOver(SCR_InGameObject draggedObject)
    {
        // Every matching drag-over counts, fast or slow. The third one, at numSweeps 2, queues
        // Destroy while the force still applies this frame. numSweeps then reaches 3, and later
        // drag-overs are ignored.
        if (draggedObject.name == BroomName && numSweeps <= numSweepsDisapper)
        {
            if (numSweeps == numSweepsDisapper)
            {
                Destroy(gameObject);
            }
            GetComponent<Rigidbody2D>().isKinematic = false;

            Vector2 brushVel = draggedObject.GetComponent<Rigidbody2D>().velocity;

            if (Mathf.Abs(brushVel.x) >= broomVelThreshold)
            {
                int dir = brushVel.x > 0 ? 1 : -1;
                // The upward force is random between 0 and 200, next to a fixed horizontal 100.
                float jumpAmt = 200 * Random.value;

                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(dir * force, jumpAmt));
            }
            numSweeps++;
        }
    }
}
