// Stand-in for Unity's RenderSettings, QualitySettings and FormerlySerializedAsAttribute: plain values kept as set.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
    }

    // Puts back the plain global settings of the rendering, audio and UI stand-ins, for a fresh world.
    internal static class PlainState
    {
        internal static void Reset()
        {
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            QualitySettings.antiAliasing = 0;
            AudioListener.pause = false;
            GUI.color = Color.white;
            Gizmos.color = Color.white;
            UnityEngine.EventSystems.EventSystem.current = null;
        }
    }
}

namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
