/*
 * Reads the exterior's tent cover flag through the shared "ger" prefix and shows the sky light
 * only when the cover is off.
 */
using UnityEngine;

public class SCR_GerInteriorPersistentData : PersistentData {
    public GameObject SkyLight;

    public override string GetHomeName() {
        return "ger";
    }
    protected override void Save() {
    }
    protected override void Load() {
        GetBool("tentCover", a => SkyLight.SetActive(!a));
    }
}
