/*
 * Holds one in-game object to watch and activates its GameObject when that object is set.
 * RemoveObserve clears it and deactivates the GameObject only if the sibling ObserveTrigger also
 * has no observers.
 */
using UnityEngine;

public class ObserveTriggerStay : MonoBehaviour
{
    internal SCR_InGameObject ingameObserve;

    public ObserveTriggerStay()
    {

    }

    public void AddObserve(SCR_InGameObject ingame)
    {
        ingameObserve = ingame;
        gameObject.SetActive(true);
    }

    public void OnTriggerStay2D(Collider2D other)
    {
        if (ingameObserve != null)
        {
        }
    }

    public void RemoveObserve()
    {
        ingameObserve = null;

        DisableIfNoObservers();
    }

    public void DisableIfNoObservers()
    {
        if (this.GetComponent<ObserveTrigger>().disableObserve.Count == 0 && ingameObserve == null)
        {
            gameObject.SetActive(false);
        }
    }
}
