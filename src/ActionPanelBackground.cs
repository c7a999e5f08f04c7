/*
 * Each ActionPanelBackgroundData describes one background size: layout curve, spacing, item size
 * and visible count. The holder picks one size by element count and shows only that one.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ActionPanelBackgroundData : MonoBehaviour
{
    public SpriteRenderer Sprite;
    public AnimationCurve PositionHorizontal;
    public float ItemSize = 1;
    public float HorizontalOffset = -2;
    public int NumberOfItems = 1;
    public int NumberOfItemsHolderSwap = 1;
    public Vector2 PositionScalar = Vector2.one;
}

[System.Serializable]
public class ActionPanelBackgroundDataHolder : MonoBehaviour
{
    internal ActionPanelBackgroundData Data;
    public List<ActionPanelBackgroundData> Sizes;

    /// <summary>
    /// Scans values 0–49 upward, keeping the last size found and stopping at the first one that is
    /// at least number. For example, sizes 2, 4 and 8 give 4 for 3 elements and 8 for 10.
    /// </summary>
    public void SetBasedOnElements(int number)
    {
        for (int i = 0; i < 50; ++i)
        {
            ActionPanelBackgroundData d = this.Sizes.Find(a => a.NumberOfItemsHolderSwap == i);
            if (d != null)
            {
                this.Data = d;

                if (d.NumberOfItemsHolderSwap >= number)
                    break;
            }
        }

        this.Sizes.ForEach(a => a.gameObject.SetActive(false));
        this.Data.gameObject.SetActive(true);
    }
}
