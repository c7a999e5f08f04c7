/*
 * Overlap queries that share one Collider2D buffer, so a query allocates nothing. The results are
 * valid until the next query: read the first `count` entries at once. The buffer grows when a query
 * fills it, so no overlap is cut off.
 */
using UnityEngine;

public static class OverlapGlobals
{
    private static Collider2D[] buffer = new Collider2D[64];

    public static Collider2D[] GetOverlapCircleIgnoreTriggers(Vector2 point, float radius, int layerMask, out int count)
    {
        count = Physics2D.OverlapCircleNonAlloc(point, radius, buffer, layerMask);
        while (count == buffer.Length)
        {
            buffer = new Collider2D[buffer.Length * 2];
            count = Physics2D.OverlapCircleNonAlloc(point, radius, buffer, layerMask);
        }
        count = RemoveTriggers(count);
        return buffer;
    }

    /// <summary>
    /// Colliders overlapping the collider's bounds, the collider itself included.
    /// </summary>
    public static Collider2D[] GetOverlapArea(Collider2D collider, int layerMask, out int count)
    {
        count = 0;
        if (collider == null)
        {
            return buffer;
        }

        Bounds bounds = collider.bounds;
        count = Physics2D.OverlapAreaNonAlloc(bounds.min, bounds.max, buffer, layerMask);
        while (count == buffer.Length)
        {
            buffer = new Collider2D[buffer.Length * 2];
            count = Physics2D.OverlapAreaNonAlloc(bounds.min, bounds.max, buffer, layerMask);
        }
        return buffer;
    }

    public static Collider2D[] GetOverlapAreaIgnoreTriggers(Collider2D collider, int layerMask, out int count)
    {
        GetOverlapArea(collider, layerMask, out count);
        count = RemoveTriggers(count);
        return buffer;
    }

    // Moves the solid colliders to the front of the buffer, keeping their order.
    private static int RemoveTriggers(int count)
    {
        int kept = 0;
        for (int i = 0; i < count; ++i)
        {
            if (!buffer[i].isTrigger)
            {
                buffer[kept] = buffer[i];
                kept++;
            }
        }
        for (int i = kept; i < count; ++i)
        {
            buffer[i] = null;
        }
        return kept;
    }
}
