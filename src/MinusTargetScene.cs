/*
 * Points the scene load at the setup's minus-button scene. An empty value keeps the default, and
 * "none" disables the load object.
 */
using UnityEngine;

public class MinusTargetScene : MonoBehaviour {

    public SetupData Data;
    public ACTION_LoadScene LoadScene;

    private void Awake() {
        if (Data.MinusButtonTargetScene != string.Empty) {
            LoadScene.SceneName = Data.MinusButtonTargetScene;
        }
        if (Data.MinusButtonTargetScene == "none") {
            LoadScene.gameObject.SetActive(false);
        }
    }
}
