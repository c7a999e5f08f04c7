/*
 * Keeps one component alive across scene loads, created on demand by Create, and quits the
 * application when escape is pressed.
 */
using UnityEngine;

public class PersistentBehaviour : MonoBehaviour {

	// Use this for initialization
	public void Awake () {
	    DontDestroyOnLoad(gameObject);
	}

    public static void Create() {
        PersistentBehaviour inst = GameObject.FindObjectOfType<PersistentBehaviour>();
        // Builds a new instance only when none is found; its Awake then makes it persist.
        if (inst == null) {
            PersistentBehaviour newInst = new GameObject("PersistentBehaviour (Generated)")
                .AddComponent<PersistentBehaviour>();
        }
    }

    public void Update() {
        // Android back key
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }

}
