/*
 * Receives a new Color through UpdateColor, once registered with an IColorSubject.
 */
using UnityEngine;

public interface IColorObserver
{
    void UpdateColor(Color color);
}
