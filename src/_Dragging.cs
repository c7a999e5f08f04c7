/*
 * A MonoBehaviour whose Awake and OnDestroy bodies are empty, so attaching it adds no behaviour.
 */
using UnityEngine;

public class _Dragging : MonoBehaviour
{
    public void Awake()
    {

    }

    void OnDestroy()
    {
    }
}
