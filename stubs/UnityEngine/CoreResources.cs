// Stand-in for Unity's Resources, TextAsset and prefabs: text files and plain JSON prefabs read from the Resources folder beside the
// program; art that is missing is a blank placeholder of the asked type. Also Instantiate's copy of an object with its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }

        internal TextAsset()
        {
        }

        internal TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".strings", ".xml", ".json", ".bytes", ".csv" };
        // Blank placeholder files of art that the scripts load by name without a type: the extension tells the type.
        private static readonly Dictionary<string, Type> ArtExtensions = new Dictionary<string, Type>
        {
            { ".wav", typeof(AudioClip) },
            { ".mat", typeof(Material) },
        };
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        internal static void Reset()
        {
            loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        internal static Object Load(string path, Type type)
        {
            Object found;
            if (loaded.TryGetValue((path, type), out found))
            {
                return found;
            }
            found = Read(path, type);
            loaded[(path, type)] = found;
            return found;
        }

        private static Object Read(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if ((type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".prefab"))
            {
                GameObject template = Prefabs.Read(file + ".prefab");
                return typeof(Component).IsAssignableFrom(type) ? template.GetComponent(type) : template;
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                foreach (string extension in TextExtensions)
                {
                    if (File.Exists(file + extension))
                    {
                        return new TextAsset(File.ReadAllText(file + extension)) { name = Path.GetFileName(path) };
                    }
                }
            }
            if (type == typeof(Object))
            {
                foreach (KeyValuePair<string, Type> art in ArtExtensions)
                {
                    if (File.Exists(file + art.Key))
                    {
                        type = art.Value;
                    }
                }
            }
            if (type != typeof(Object) && type != typeof(GameObject) && type != typeof(TextAsset) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                // Unity's Resources.Load returns null when no asset exists at the path. Here, a
                // concrete type such as Material, asked for by a path with no file, still gives a
                // new blank instance named after the last part of the path, and Load caches it for
                // later calls.
                Object blank = (Object)Activator.CreateInstance(type, true);
                blank.name = Path.GetFileName(path);
                return blank;
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // This does nothing and returns an operation that is already done; Load's cache is not
            // cleared either. Unity's call frees assets that nothing references any more and
            // finishes asynchronously.
            return new AsyncOperation { isDone = true };
        }
    }

    internal static class Prefabs
    {
        private static List<Assembly> assemblies;

        private static Type FindType(string name)
        {
            if (assemblies == null)
            {
                try
                {
                    Assembly.Load("Assembly-CSharp");
                }
                catch (Exception)
                {
                }
                assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
            }
            foreach (Assembly assembly in assemblies)
            {
                Type t = assembly.GetType(name);
                if (t != null)
                {
                    return t;
                }
            }
            foreach (Assembly assembly in assemblies)
            {
                Type t = assembly.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null)
                {
                    return t;
                }
            }
            throw new InvalidOperationException("Prefab component type not found: " + name);
        }

        // A prefab file: { name, layer, tag, active, position, rotation (euler), scale, components: [ { type, field: value ... } ], children: [ ... ] }
        internal static GameObject Read(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                PlayerLoop.BuildingAsset = true;
                try
                {
                    List<(Component, JsonElement)> values = new List<(Component, JsonElement)>();
                    GameObject root = ReadObject(doc.RootElement, null, values);
                    if (root.name == null)
                    {
                        root.name = Path.GetFileNameWithoutExtension(file);
                    }
                    foreach (var entry in values)
                    {
                        SetValues(entry.Item1, entry.Item2, root);
                    }
                    return root;
                }
                finally
                {
                    PlayerLoop.BuildingAsset = false;
                }
            }
        }

        private static GameObject ReadObject(JsonElement e, Transform parent, List<(Component, JsonElement)> values)
        {
            GameObject go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : null, true);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (e.TryGetProperty("layer", out JsonElement layer))
            {
                go.layer = layer.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(layer.GetString()) : layer.GetInt32();
            }
            if (e.TryGetProperty("tag", out JsonElement tag))
            {
                go.tag = tag.GetString();
            }
            if (e.TryGetProperty("active", out JsonElement active))
            {
                go.activeSelfValue = active.GetBoolean();
            }
            if (e.TryGetProperty("position", out JsonElement position))
            {
                go.transform.localPosition = (Vector3)Convert(position, typeof(Vector3), null);
            }
            if (e.TryGetProperty("rotation", out JsonElement rotation))
            {
                go.transform.localRotation = Quaternion.Euler((Vector3)Convert(rotation, typeof(Vector3), null));
            }
            if (e.TryGetProperty("scale", out JsonElement scale))
            {
                go.transform.localScale = (Vector3)Convert(scale, typeof(Vector3), null);
            }
            if (e.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString());
                    Component component = Array.Find(go.GetComponents(type), x => !values.Exists(v => v.Item1 == x)) ?? go.AddComponent(type);
                    values.Add((component, c));
                }
            }
            if (e.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    ReadObject(child, go.transform, values);
                }
            }
            return go;
        }

        private static void SetValues(Component component, JsonElement e, GameObject root)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type")
                {
                    continue;
                }
                MemberInfo member = FindMember(component.GetType(), p.Name);
                if (member is FieldInfo field)
                {
                    field.SetValue(component, Convert(p.Value, field.FieldType, root));
                }
                else if (member is PropertyInfo property)
                {
                    property.SetValue(component, Convert(p.Value, property.PropertyType, root));
                }
                else
                {
                    throw new InvalidOperationException("Prefab value has no member: " + component.GetType().Name + "." + p.Name);
                }
            }
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo property = t.GetProperty(name, flags);
                if (property != null && property.CanWrite)
                {
                    return property;
                }
                FieldInfo field = t.GetField(name, flags);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        private static float[] Numbers(JsonElement e)
        {
            return e.EnumerateArray().Select(x => x.GetSingle()).ToArray();
        }

        // Numbers, strings, bools, enums by name, vectors and colours as arrays, resources by name, objects of the prefab by "#path".
        private static object Convert(JsonElement e, Type type, GameObject root)
        {
            if (e.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type == typeof(string)) return e.GetString();
            if (type == typeof(bool)) return e.GetBoolean();
            if (type == typeof(int)) return e.GetInt32();
            if (type == typeof(float)) return e.GetSingle();
            if (type == typeof(double)) return e.GetDouble();
            if (type.IsEnum) return Enum.Parse(type, e.GetString());
            if (Nullable.GetUnderlyingType(type) != null) return Convert(e, Nullable.GetUnderlyingType(type), root);
            if (type == typeof(Vector2)) { float[] v = Numbers(e); return new Vector2(v[0], v[1]); }
            if (type == typeof(Vector3)) { float[] v = Numbers(e); return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0); }
            if (type == typeof(Quaternion)) return Quaternion.Euler((Vector3)Convert(e, typeof(Vector3), root));
            if (type == typeof(Color)) { float[] v = Numbers(e); return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1); }
            if (type == typeof(LayerMask)) return (LayerMask)e.GetInt32();
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                JsonElement[] items = e.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    array.SetValue(Convert(items[i], element, root), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Convert(item, element, root));
                }
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                string name = e.GetString();
                if (name.StartsWith("#"))
                {
                    Transform t = name.Length == 1 ? root.transform : root.transform.Find(name.Substring(1));
                    if (type == typeof(GameObject)) return t.gameObject;
                    return t.GetComponent(type);
                }
                return Resources.Load(name, type);
            }
            if (e.ValueKind == JsonValueKind.Object)
            {
                object value = Activator.CreateInstance(type, true);
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    FieldInfo field = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    field.SetValue(value, Convert(p.Value, field.FieldType, root));
                }
                return value;
            }
            throw new InvalidOperationException("Prefab value of unsupported type " + type.Name);
        }

        // Instantiate: a copy of the object (with its children, for a GameObject or a component) that wakes once it is whole.
        internal static Object Copy(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, asset, original.GetType(), new Dictionary<object, object>(), true);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<GameObject> made = new List<GameObject>();
            PlayerLoop.Loading.Add(made);
            GameObject copy;
            try
            {
                copy = CopyObject(source, parent, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, pair.Value, from.GetType(), map, false);
                        if (from is Behaviour behaviour)
                        {
                            ((Behaviour)pair.Value).SetEnabledQuietly(behaviour.enabled);
                        }
                    }
                }
                if (parent != null)
                {
                    copy.transform.SetParent(parent, false);
                }
                if (position != null)
                {
                    copy.transform.position = position.Value;
                }
                if (rotation != null)
                {
                    copy.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                PlayerLoop.Loading.Remove(made);
            }
            foreach (GameObject go in made)
            {
                go.loading = false;
            }
            if (copy.activeInHierarchy)
            {
                PlayerLoop.Activate(copy);
            }
            return original is Component ? (Object)map[original] : copy;
        }

        private static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            map[source] = go;
            map[source.transform] = go.transform;
            go.layer = source.layer;
            go.tag = source.tag;
            go.activeSelfValue = source.activeSelfValue;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObjectValue = go;
                go.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyObject(child.gameObject, null, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        // Scripts: their public and [SerializeField] fields; stand-in types: all their own state.
        private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, bool all)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = all || IsEngineType(t);
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!engine && !field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    field.SetValue(to, CopyValue(field.GetValue(from), map, engine));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map, bool engine)
        {
            // The copy shares the same delegate here. Unity's Instantiate does not serialize
            // delegate fields, so a Unity clone keeps whatever its own field initializers set.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is Delegate)
            {
                return value;
            }
            if (value is Object obj)
            {
                object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, engine), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map, engine));
                }
                return list;
            }
            if (!engine && type.IsClass && type.IsSerializable)
            {
                // As the engine's serializer, a class with no parameterless constructor is made without calling one.
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, type, map, true);
                return copy;
            }
            // When a script field holds an instance of a class that is not marked [Serializable],
            // the copy gets the same instance here. Unity does not serialize such fields, so a
            // Unity clone keeps its own initial value.
            return value;
        }
    }
}
