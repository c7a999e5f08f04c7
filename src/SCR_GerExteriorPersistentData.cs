/*
 * Saves and restores whether the tent cover is shown, under the "ger" home name.
 */
using UnityEngine;

public class SCR_GerExteriorPersistentData : PersistentData {

    public GameObject TentCover;

    public override string GetHomeName() {
        return "ger";
    }
    protected override void Save() {
        SetBool("tentCover", TentCover.activeSelf);
    }
    protected override void Load() {
        GetBool("tentCover", a => TentCover.SetActive(a));
    }
}
