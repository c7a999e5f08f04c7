/*
 * Each frame centres the sprite horizontally between Left and Right and stretches its x scale to
 * span them; for example, ends 4 units apart with a sprite 2 units wide give a scale of 2.
 */
using UnityEngine;

public class SCR_Curtain : MonoBehaviour
{
    public SpriteRenderer Target;
    public Transform Left;
    public Transform Right;

    public void Update()
    {
        var l = Left.position;
        var r = Right.position;

        Target.transform.SetPositionX((l.x + r.x) / 2f);
        var scale = Mathf.Abs(l.x - r.x) / Target.sprite.bounds.size.x;
        Target.transform.localScale =
            new Vector3(scale, Target.transform.localScale.y, Target.transform.localScale.z);
    }
}
