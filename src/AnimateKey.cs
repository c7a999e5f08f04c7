/*
 * Declares the AnimateKey component; its Start and Update bodies are empty.
 */
using UnityEngine;

public class AnimateKey : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
