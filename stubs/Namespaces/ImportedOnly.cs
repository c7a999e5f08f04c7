// Stand-in for namespaces the game's scripts only import (plugins and engine parts whose types they never use): one placeholder each so `using` compiles.

namespace Fabric
{
    // Placeholder: the audio middleware's namespace is imported, none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace jp.valrovelstudios.notificationcenter
{
    // Placeholder: the notification centre's namespace is imported, none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace ValroVelStudios.Notification
{
    // Placeholder: the notification centre's namespace is imported, none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Sprites
{
    // Placeholder: imported by the scripts, none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace TouchScript.Layers
{
    // Placeholder: imported by the scripts, none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace TouchScript.Hit
{
    // Placeholder: imported by the scripts, none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace TouchScript.InputSources
{
    // Placeholder: imported by the scripts, none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace TouchScript.Events
{
    // Placeholder: imported by the scripts (from an older library release), none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace TouchScript.Gestures.TransformGestures
{
    // Placeholder: imported by the scripts (from a newer library release), none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}

namespace TouchScript.Examples.CameraControl
{
    // Placeholder: imported by the scripts, none of its types is used.
    internal class NamespacePlaceholder
    {
    }
}
