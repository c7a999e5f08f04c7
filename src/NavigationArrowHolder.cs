/*
 * Animates the arrow holder open or closed to follow the manager's IsActive flag, and passes
 * presses on to the manager.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Collider2D))]
public class NavigationArrowHolder : ActionEvent {

    public NavigationArrowManager Manager;

    public SCR_AnimateNumber Animate;
    public GameObject Holder;
    public SpriteRenderer Graphic;
    public List<SpriteRenderer> GraphicArrow;
    public GameObject Activated;

    public void Awake() { }

    public void Update() {
        UpdateGraphic();
    }

    /// <summary>
    /// At Raw 0 (closed) the plain graphic is opaque and the collider is on. As Raw rises to 1, the
    /// holder grows, the arrows fade in and the plain graphic fades out, hiding at 1.
    /// </summary>
    public void UpdateGraphic() {
        Animate.Set(Manager.IsActive);
        Holder.transform.localScale = new Vector3(Animate.Value, Animate.Value, 1);
        Graphic.color = new Color(1, 1, 1, 1 - Animate.Raw);
        Graphic.enabled = (Animate.Raw != 1);

        GraphicArrow.ForEach(a => a.color = new Color(a.color.r, a.color.g, a.color.b, Animate.Raw));

        GetComponent<Collider2D>().enabled = Animate.Raw == 0;
        Activated.SetActive(Animate.Raw > 0);
    }

    public override void OnEvent() {
        Manager.HolderPress();
    }
}
