/*
 * Holds the scene's camera areas, turns off anti-aliasing on Awake, forwards pause changes and
 * raises a state event named after the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SetupData : MonoBehaviour
{
    public SCR_CameraTargetArea CameraTargetMain;
    internal SCR_CameraTargetArea NavigationOverlay;

    [HideInInspector]
    public string MinusButtonTargetScene = "";

    public void OnApplicationPause(bool pauseStatus)
    {
        DATA_Dashboard.OnApplicationPauseCallback(pauseStatus);
    }

    public void Awake()
    {
        QualitySettings.antiAliasing = 0;
    }

    public void Start()
    {
        // Spaces become underscores, so "Level One" gives "Level_One".
        BrareNexController.stateChangeEvent(SceneManager.GetActiveScene().name.Replace(" ", "_"));
    }
}
