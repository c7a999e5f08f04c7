/*
 * On entry, registers linear and angular damping with the overlapping object and reduces its
 * downward speed without reversing it.
 */
using UnityEngine;

public class SCR_CustomDamperArea : SCR_DamperArea
{
    public float LinearDamping = 3f;
    public float AngularDamping = 3f;
    public float DownwardVelocityRemove = 0.4f;

    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        overlapObject.AddPhysicsData(this, LinearDamping, AngularDamping, null, 0f);
        if (overlapObject.GetComponent<Rigidbody2D>().velocity.y < 0)
        {
            // For example, a y velocity of -1.0 becomes -0.6, while -0.3 becomes 0 rather than
            // 0.1.
            var clampDown = new Vector2(overlapObject.GetComponent<Rigidbody2D>().velocity.x,
                                        Mathf.Min(0, overlapObject.GetComponent<Rigidbody2D>().velocity.y + DownwardVelocityRemove));
            overlapObject.GetComponent<Rigidbody2D>().velocity = clampDown;
        }
    }

    private void Update()
    {
        
    }
}
