/*
 * Shows one random object from items at a time, switching to a new random pick every DelayRange/2
 * to DelayRange seconds.
 */
using GlobalsExtensions;
using UnityEngine;

public class Custom_RandomSelectAfterInterval : MonoBehaviour
{
    public int DelayRange = 30;
    public GameObject[] items;

    private float randomValue;
    public bool hasSelected;

    private void Update()
    {
        // Zero means no switch is scheduled yet; with the default of 30, the first switch comes 15
        // to 30 seconds later.
        if(randomValue == 0)
            randomValue = Time.time + Random.Range(DelayRange*.5f, DelayRange);
        
        if (randomValue < Time.time)
        {
            randomValue = Time.time + Random.Range(DelayRange*.5f, DelayRange);
            foreach(var item in items)
                item.SetActive(false);
            
            var newItem = items.RandomlySelectValue();
            newItem.SetActive(true);
        }
    }
}
