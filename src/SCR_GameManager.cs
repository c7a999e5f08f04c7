/*
 * Game-wide settings. A scene may hold one to set them; when none is there, the first use makes one
 * with the defaults.
 */
using UnityEngine;

public class SCR_GameManager : MonoBehaviour
{
    private static SCR_GameManager instance;

    public static SCR_GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject("Game Manager (Generated)");
                instance = go.AddComponent<SCR_GameManager>();
            }
            return instance;
        }
    }

    [Header("Slowest speed, in units a second, that still counts as moving.")]
    public float MinSpeed = 0.1f;

    public void Awake()
    {
        instance = this;
    }
}
