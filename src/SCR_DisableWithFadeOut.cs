using UnityEngine;

// [Attach: Any object with a sprite renderer and a collider]
// This object fades away the sprite on activation, so that the animation doesn't just abruptly disappear in one
// frame, but rather it fades away. It's used when we want to remove a physics object.
//
// It also disables the collider, meaning we can turn off physics and keep it on screen. Good for destrucitble objects.
public class SCR_DisableWithFadeOut : MonoBehaviour
{
    public bool SortingOrderMoveForward = true;

    public void Start()
    {
        GameObject obj = new GameObject();
        obj.name = "Snapshot Fade Out (Generated)";
        obj.transform.parent = transform.parent;
        obj.transform.position = transform.position;
        obj.transform.rotation = transform.rotation;
        obj.transform.localScale = Vector3.one;

        // necessary because we have to bind the sprites before we copy it
        TRIGGER_OnDirectEvent trig = obj.AddComponent<TRIGGER_OnDirectEvent>();
        ACTION_Snapshot snap = obj.AddComponent<ACTION_Snapshot>();
        snap.Source = this.gameObject;
        trig.ExternalActivate();

        // since we're incapsulating the copy, make sure the copy is in front of the rest of the items
        if (SortingOrderMoveForward)
            obj.GetComponentsSelfChildren<SpriteRenderer>().ForEach(a => a.sortingOrder++);

        // fade away
        TRIGGER_OnDirectEvent trig2 = obj.AddComponent<TRIGGER_OnDirectEvent>();
        ACTION_FadeOut fade = obj.AddComponent<ACTION_FadeOut>();
        fade.Duration = 1.0f;
        trig2.ExternalActivate();

        Destroy(this);
        gameObject.SetActive(false);
    }
}
