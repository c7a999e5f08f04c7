// Stand-in for Unity's LayerMask and SortingLayer, and the project's 2D layer collision matrix: the layer names, sorting layers and the
// pairs of layers that don't meet are the game's settings, read from ProjectSettings.json beside the game's build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct LayerMask
    {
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
            if (layerName != null && ProjectSettings.Layers.TryGetValue(layerName, out layer))
            {
                return layer;
            }
            return -1;
        }
    }

    // The project's settings, read once: layer numbers by name, sorting layer ids by name (in drawing order, back to front, from 0),
    // and the pairs of layers that don't meet in 2D physics (all other pairs meet).
    internal static class ProjectSettings
    {
        internal static readonly Dictionary<string, int> Layers = new Dictionary<string, int>();
        internal static readonly Dictionary<string, int> SortingLayers = new Dictionary<string, int>();
        internal static readonly List<KeyValuePair<string, string>> LayersThatDontMeet = new List<KeyValuePair<string, string>>();

        static ProjectSettings()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings.json");
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement root = doc.RootElement;
                foreach (JsonProperty layer in root.GetProperty("layers").EnumerateObject())
                {
                    Layers[layer.Name] = layer.Value.GetInt32();
                }
                foreach (JsonElement name in root.GetProperty("sortingLayers").EnumerateArray())
                {
                    SortingLayers[name.GetString()] = SortingLayers.Count;
                }
                foreach (JsonElement pair in root.GetProperty("layerPairsThatDontMeet").EnumerateArray())
                {
                    LayersThatDontMeet.Add(new KeyValuePair<string, string>(pair[0].GetString(), pair[1].GetString()));
                }
            }
        }
    }

    // The project's 2D collision matrix, from the settings.
    internal static class LayerMatrix
    {
        internal static void Apply()
        {
            foreach (KeyValuePair<string, string> pair in ProjectSettings.LayersThatDontMeet)
            {
                Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(pair.Key), LayerMask.NameToLayer(pair.Value));
            }
        }
    }

    public static class SortingLayer
    {
        // Unknown names give 0, the Default layer.
        public static int NameToID(string name)
        {
            int id;
            if (name != null && ProjectSettings.SortingLayers.TryGetValue(name, out id))
            {
                return id;
            }
            return 0;
        }

        // For the renderer stand-ins: the name of a layer id, or null when none has it.
        internal static string IDToName(int id)
        {
            foreach (KeyValuePair<string, int> pair in ProjectSettings.SortingLayers)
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
