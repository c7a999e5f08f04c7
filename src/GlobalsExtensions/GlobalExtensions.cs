#region Namespaces
using System;
using System.Collections.Generic;

using UnityEngine;

using Random = UnityEngine.Random;
#endregion

namespace GlobalsExtensions
{
    /// <summary>
    /// Global extensions that can be used commonly across all projects.
    /// </summary>
    public static class GlobalExtensions
    {
        #region Component
        /// <summary>
        /// Extension for returning the encapsulated bounds of the given 
        /// <see cref="GameObject"/>'s <see cref="Component"/>s and its child 
        /// <see cref="GameObject"/>'s <see cref="Component"/>s.
        /// </summary>
        /// <param name="c">The component to retrieve <see cref="SpriteRenderer"/>s.</param>
        /// <returns>The encapsulated bounds world area occupied by the 
        /// <see cref="GameObject"/>'s <see cref="Component"/>s and its child 
        /// <see cref="GameObject"/>'s <see cref="Component"/>s.</returns>
        public static Bounds EncapsulatedBoundsOfSprites(this Component c)
        {
            SpriteRenderer[] renderers = c.GetComponentsInChildren<SpriteRenderer>(true);
            Bounds ret = renderers.Length > 0 ? renderers[0].bounds : new Bounds();
            foreach (SpriteRenderer renderer in renderers)
            {
                ret.Encapsulate(renderer.bounds);
            }
            return ret;
        }
        #endregion

        #region Transform
        /// <summary>
        /// Extension for copying one <see cref="Transform"/>'s position,
        /// rotation, and local scale to the <see cref="Transform"/> this
        /// is used on.
        /// </summary>
        /// <param name="target">The target <see cref="Transform"/> to copy the value in.</param>
        /// <param name="source">The source <see cref="Transform"/> to copy the value from.</param>
        public static void CopyTransformValues(this Transform target, Transform source)
        {
            target.position = source.position;
            target.rotation = source.rotation;
            target.localScale = source.localScale;
        }
        #endregion

        #region Bounds
        /// <summary>
        /// Extension for returning the 2d aspect ratio of a 
        /// <see cref="Bounds"/> object.
        /// </summary>
        /// <param name="self">The <see cref="Bounds"/> to get the aspect ratio of.</param>
        /// <returns>The aspect ratio as a float.</returns>
        public static float Aspect(this Bounds self)
        {
            return self.size.x / self.size.y;
        }
        #endregion

        #region Sprite
        /// <summary>
        /// Extension for setting the alpha of the <see cref="SpriteRenderer"/>'s 
        /// <see cref="Color"/>.
        /// </summary>
        /// <param name="self">The <see cref="SpriteRenderer"/> to set the alpha for.</param>
        /// <param name="alpha">The alpha to set.</param>
        public static void SetAlpha(this SpriteRenderer self, float alpha)
        {
            self.color = new Color(self.color.r, self.color.g, self.color.b, alpha);
        }

        /// <summary>
        /// Extension for setting the alpha of the <see cref="Color"/>. 
        /// </summary>
        /// <param name="self">The <see cref="Color"/> to set the alpha for.</param>
        /// <param name="alpha">The alpha to set.</param>
        public static Color SetAlpha(this Color self, float alpha)
        {
            return new Color(self.r, self.g, self.b, alpha);
        }
        #endregion

        #region Null Check
        /// <summary>
        /// Extension for executing an action on an object if the object
        /// isn't null.
        /// </summary>
        /// <typeparam name="T">The type of object to check.</typeparam>
        /// <param name="self">The object to check.</param>
        /// <param name="action">The action to execute.</param>
        public static bool IfNotNull<T>(this T self, Action<T> action)
        {
            bool doAction = false;
            if (self != null)
            {
                doAction = true;
                action(self);
            }
            return doAction;
        }
        #endregion

        #region GetParent
        /// <summary>
        /// Gets the component of type T present in the object's parent. If selfsearch is true, searches for the component in the object as well.
        /// </summary>
        /// <typeparam name="T">The parent component to find and return, if found.</typeparam>
        /// <param name="component">The object to start searching from.</param>
        /// <param name="searchSelf">Do we want to search the current object before searching the parents?</param>
        public static T GetParent<T>(this Component component, bool searchSelf = true) where T : class
        {
            T listenersParent = default(T);
            
            if(searchSelf)
            {
                List<T> componentsInSelf = component.GetComponentsByInterface<T>();

                if (componentsInSelf.Count > 0)
                {
                    listenersParent = componentsInSelf[0];
                }
            }     
            
            // if we don't find the interface in the game object itself, search the immediate parent for listeners.
            if(component.transform.parent && listenersParent == null)
            {
                Transform parenTransform = component.transform.parent;     
                
                List<T> componentsInParent = parenTransform.GetComponentsByInterface<T>();
                
                if (componentsInParent.Count > 0)
                {
                    listenersParent = componentsInParent[0];
                }
                
                // if we couldn't find the interface within the first parent, keep searching up the heiarchy.
                if (listenersParent == null)
                {
                    listenersParent = GetParent<T>(parenTransform, false);
                }
            }
            return listenersParent;
        }
        #endregion

        #region RandomlySelecteValue
        /// <summary>
        /// Extension for selecting a random value from an
        /// <see cref="IList{T}"/>.
        /// </summary>
        /// <typeparam name="T">The type in the <see cref="IList{T}"/>.</typeparam>
        /// <param name="collection">The <see cref="IList{T}"/> to search in.</param>
        /// <returns>An item of type T.</returns>
        public static T RandomlySelectValue<T>(this IList<T> collection)
        {
            T value = default(T);
            if (collection != null && collection.Count > 0)
            {
                value = collection[Random.Range(0, collection.Count)];
            }
            return value;
        }

        /// <summary>
        /// Extension for selecting a random value from an
        /// array.
        /// </summary>
        /// <typeparam name="T">The type in the array.</typeparam>
        /// <param name="collection">The array to search in.</param>
        /// <returns>An item of type T.</returns>
        public static T RandomlySelectValue<T>(this T[] collection)
        {
            T value = default(T);
            if (collection != null && collection.Length > 0)
            {
                value = collection[Random.Range(0, collection.Length)];
            }
            return value;
        }
        #endregion

        #region UnityEngine.Transform
        /// <summary>
        /// Extension for returning all children of the given
        /// <see cref="Transform"/>.
        /// </summary>
        /// <returns>An array of children transforms.</returns>
        public static Transform[] GetChildTransforms(this Transform transform)
        {
            Transform[] childTransforms = new Transform[transform.childCount];
            for (int i = 0; i < transform.childCount; ++i)
            {
                childTransforms[i] = transform.GetChild(i);
            }
            return childTransforms;
        }
        #endregion

        #region UnityEngine.Component
        /// <summary>
        /// Extension for retrieving the given <see cref="Component"/> of type T
        /// from the <see cref="GameObject"/>, if not, it is added and then returned.
        /// </summary>
        /// <typeparam name="T">The <see cref="Component"/> desired.</typeparam>
        /// <returns>The <see cref="Component"/> returned or instantiated.</returns>
        public static T GetOrAddComponent<T>(this Component component) where T : Component
        {
            T comp = component.GetComponent<T>();
            if (comp == null)
            {
                comp = component.gameObject.AddComponent(typeof(T)) as T;
            }
            return comp;
        }
        #endregion

        #region UnityEngine.GameObject
        /// <summary>
        /// Extension for returning the <see cref="Component"/> of the given type
        /// from the <see cref="GameObject"/> including inactive.
        /// </summary>
        /// <typeparam name="T">The <see cref="Component"/> type wanted.</typeparam>
        /// <returns>The <see cref="Component"/>, if found, null otherwise.</returns>
        public static T GetComponentInChildrenIncludeInactive<T>(this GameObject gameObject) where T : Component
        {
            if (gameObject == null)
            {
                return null;
            }
            
            T[] items = gameObject.GetComponentsInChildren<T>(true);
            return items.Length == 0 ? null : items[0];
        }
        
        public static T GetComponentByInterface<T>(this GameObject gameObject) where T : class
        {
            if(gameObject == null)
            {
                return null; 
            }
            
            return gameObject.GetComponent(typeof(T)) as T;
        }
        
        public static T GetComponentByInterface<T>(this Component component) where T : class
        {
            if(component == null)
            {
                return null;
            }
            
            return component.GetComponent(typeof(T)) as T;
        }
        
        public static void ForEach<T>(this IList<T> list, Action<T> action)
        {
            foreach (T item in list)
            {
                action(item);
            }
        }
        
        public static List<T> Select<T>(this IList<T> list, Predicate<T> predicate) where T : class
        {
            List<T> selection = new List<T>();
            foreach (T item in list)
            {
                if (predicate(item))
                {
                    selection.Add(item);
                }
            }
            return selection;
        }
        public static T FirstOrDefault<T>(this T[] array, Predicate<T> predicate)
        {
            T selection = default(T);
            foreach (T item in array)
            {
                if (predicate(item))
                {
                    selection = item;
                    break;
                }
            }
            return selection;
        }
        public static T FirstOrDefault<T>(this IList<T> list, Predicate<T> predicate) where T : class
        {
            T selection = null;
            foreach (T item in list)
            {
                if (predicate(item))
                {
                    selection = item;
                    break;
                }
            }
            return selection;
        }
        
        public static Vector3 Multiply(this Vector3 source, Vector3 multiplyValue)
        {
            return new Vector3(source.x * multiplyValue.x, source.y * multiplyValue.y, source.z * multiplyValue.z);
        }
        
        public static List<T> GetComponentsByInterface<T>(this GameObject gameObject) where T : class
        {
            List<T> components = new List<T>();
            Component[] comps = gameObject.GetComponents<Component>();
            foreach (Component comp in comps)
            {
                if (comp is T)
                {
                    components.Add(comp as T);
                }
            }
            return components;
        }

        public static List<T> GetComponentsByInterface<T>(this Component component) where T : class
        {
            List<T> components = new List<T>();
            Component[] comps = component.GetComponents<Component>();
            foreach (Component comp in comps)
            {
                if (comp is T)
                {
                    components.Add(comp as T);
                }
            }
            return components;
        }
        
        public static List<T> GetComponentsInChildrenByInterface<T>(this Component component) where T : class
        {
            List<T> components = new List<T>();
            if (component != null)
            {        
                Component[] comps = component.GetComponentsInChildren<Component>();
                foreach (Component comp in comps)
                {
                    if (comp is T)
                    {
                        components.Add(comp as T);
                    }
                }
            }        
            return components;
        }
        public static List<T> GetComponentsInChildrenByInterface<T>(this GameObject gameObject) where T : class
        {
            List<T> components = new List<T>();
            if (gameObject != null)
            {        
                Component[] comps = gameObject.GetComponentsInChildren<Component>();
                foreach (Component comp in comps)
                {
                    if (comp is T)
                    {
                        components.Add(comp as T);
                    }
                }
            }        
            return components;
        }
        
        public static Transform RaycastMouse(this MonoBehaviour self)
        {
            return RaycastMouse(self, true);
        }

        public static Transform RaycastMouse(this MonoBehaviour self, bool allowRaycastOnSelf)
        {
            return RaycastMouse(self, allowRaycastOnSelf, null, -1);
        }

        public static Transform RaycastMouse(this MonoBehaviour self, bool allowRaycastOnSelf, string[] allowedTags)
        {
            return RaycastMouse(self, allowRaycastOnSelf, allowedTags, -1);
        }

        public static Transform RaycastMouse(this MonoBehaviour self, bool allowRaycastOnSelf, string[] allowedTags, int layerBitMask)
        {
            RaycastHit _info;
            return RaycastMouse(self, allowRaycastOnSelf, allowedTags, layerBitMask, out _info);
        }

        public static Transform RaycastMouse(this MonoBehaviour self, bool allowRaycastOnSelf, string[] allowedTags, int layerBitMask, out RaycastHit info)
        {
            Transform returnTransform = null;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out info, float.MaxValue, layerBitMask))
            {
                bool hasTag = allowedTags == null;

                if (allowedTags != null)
                {
                    foreach (string allowedTag in allowedTags)
                    {
                        if (info.transform.tag == allowedTag)
                        {
                            hasTag = true;
                            break;
                        }
                    }
                }

                if (hasTag)
                {
                    if (info.transform != self.transform || allowRaycastOnSelf)
                    {
                        returnTransform = info.transform;
                    }
                }
            }
            return returnTransform;
        }
        
        #endregion
        
        #region Set Layer
        public static void SetLayerRecursively(this Component component, int layerNumber)
        {
            component.GetComponentsInChildren<Transform>(true).ForEach((comp) => {
                comp.gameObject.layer = layerNumber;
            });
        }

        public static void SetLayerRecursively(this Component component, string layerName)
        {
            int layerNumber = LayerMask.NameToLayer(layerName);
            SetLayerRecursively(component, layerNumber);
        }
        #endregion
    }
}
