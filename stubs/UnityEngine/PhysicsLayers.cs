// Stand-in for Unity's LayerMask and SortingLayer: fixed tables of the layer names the game's scripts use, and the 2D layer collision
// matrix those names imply.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers, then the game's own layers (8..31) as the scripts name them.
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "Dragging", 8 },
            { "Border", 9 },
            { "NoCollision", 10 },
            { "NonCollision", 11 },
            { "Throw", 12 },
            { "Floor 0", 13 },
            { "AnimalsLayer", 14 },
            { "IngameUI", 15 },
            { "NoIntercollision", 16 },
            { "RevealForeground", 17 },
            { "OnlyCollideWithBorder", 18 },
            { "OnlyCollideWithSelf", 19 },
            { "CollideWithDragging", 20 },
        };

        private int mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask result;
            result.mask = intVal;
            return result;
        }

        // The layer's number, or -1 when no layer has that name.
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (layerName != null && layers.TryGetValue(layerName, out layer))
            {
                return layer;
            }
            return -1;
        }
    }

    // The project's 2D collision matrix, as the layer names tell it: a dragged object meets only the border, the layer made to
    // meet it and other dragged objects (a dragged basket's contents); "NoCollision"/"NonCollision" meet nothing; "OnlyCollideWithBorder" and "OnlyCollideWithSelf" meet what they say;
    // "NoIntercollision" objects don't meet each other. All other pairs meet.
    internal static class LayerMatrix
    {
        internal static void Apply()
        {
            int dragging = LayerMask.NameToLayer("Dragging");
            int border = LayerMask.NameToLayer("Border");
            int onlyBorder = LayerMask.NameToLayer("OnlyCollideWithBorder");
            int onlySelf = LayerMask.NameToLayer("OnlyCollideWithSelf");
            for (int layer = 0; layer < 32; layer++)
            {
                if (layer != border && layer != dragging && layer != LayerMask.NameToLayer("CollideWithDragging"))
                {
                    Physics2D.IgnoreLayerCollision(dragging, layer);
                }
                Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("NoCollision"), layer);
                Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("NonCollision"), layer);
                if (layer != border)
                {
                    Physics2D.IgnoreLayerCollision(onlyBorder, layer);
                }
                if (layer != onlySelf)
                {
                    Physics2D.IgnoreLayerCollision(onlySelf, layer);
                }
            }
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("NoIntercollision"), LayerMask.NameToLayer("NoIntercollision"));
        }
    }

    public static class SortingLayer
    {
        // Ids follow the drawing order (back to front); unknown names give 0, the Default layer.
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "Background", 1 },
            { "Interior", 2 },
            { "Transparent", 3 },
            { "Foreground Interior", 4 },
            { "ForegroundInterior", 5 },
            { "Foreground Exterior", 6 },
            { "Foreground", 7 },
        };

        public static int NameToID(string name)
        {
            int id;
            if (name != null && ids.TryGetValue(name, out id))
            {
                return id;
            }
            return 0;
        }

        // For the renderer stand-ins: the name of a layer id, or null when none has it.
        internal static string IDToName(int id)
        {
            foreach (KeyValuePair<string, int> pair in ids)
            {
                if (pair.Value == id)
                {
                    return pair.Key;
                }
            }
            return null;
        }
    }
}
