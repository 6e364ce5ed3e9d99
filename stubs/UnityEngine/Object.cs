/*
 * A stand-in for Unity's engine: the scene objects src/ uses, kept in plain C# memory. Every
 * object gets its own non-zero instance id when made; Destroy acts at once and keeps the id, and
 * == counts a destroyed object, or one with no id, as null, as Unity's does.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastInstanceID;

        int instanceID;
        bool destroyed;
        string objectName;

        public Object()
        {
            instanceID = ++lastInstanceID;
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceID;
        }

        bool IsAlive()
        {
            return instanceID != 0 && !destroyed;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            obj.destroyed = true;
            obj.OnDestroyed();
        }

        internal virtual void OnDestroyed()
        {
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || !a.IsAlive();
            bool bNull = ReferenceEquals(b, null) || !b.IsAlive();
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return instanceID;
        }
    }

    public sealed class GameObject : Object
    {
        static readonly List<GameObject> allGameObjects = new List<GameObject>();

        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            allGameObjects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; }

        public void SetActive(bool value)
        {
            // Only activeSelf changes here; Unity also calls OnEnable or OnDisable on the object's
            // scripts and updates activeInHierarchy, and this stub has neither.
            activeSelf = value;
        }

        /// <summary>
        /// No Awake or OnEnable is sent to the new component here, while Unity calls them during
        /// AddComponent.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    results.Add(match);
                }
            }
        }

        /// <summary>
        /// This object's components first, then each child's in turn, depth first.
        /// </summary>
        public void GetComponentsInChildren<T>(List<T> results)
        {
            // Inactive children are searched too, and so are inactive parents below; Unity's
            // GetComponentsInChildren and GetComponentInParent skip inactive objects unless
            // includeInactive is true.
            GetComponents(results);
            List<T> childResults = new List<T>();
            foreach (Transform child in transform.children)
            {
                child.gameObject.GetComponentsInChildren(childResults);
                results.AddRange(childResults);
            }
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component component = t.gameObject.GetComponent(type);
                if (component != null)
                {
                    return component;
                }
            }
            return null;
        }

        internal override void OnDestroyed()
        {
            foreach (Component component in components.ToArray())
            {
                Destroy(component);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// The live GameObjects without a parent, in the order they were made.
        /// </summary>
        internal static GameObject[] GetRoots()
        {
            return allGameObjects.FindAll(go => go != null && go.transform.parent == null).ToArray();
        }

        internal void RemoveComponent(Component component)
        {
            components.Remove(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)gameObject.GetComponentInParent(typeof(T));
        }

        internal override void OnDestroyed()
        {
            gameObject.RemoveComponent(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        /// <summary>
        /// True for the transform itself and for any transform below it.
        /// </summary>
        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parent)
            {
                if (t == other)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Follows a '/'-separated path of child names down from this transform; null when a name
        /// is not found.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string childName in path.Split('/'))
            {
                t = t.children.Find(child => child.name == childName);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            SetParent(null);
        }
    }

    public class MonoBehaviour : Component
    {
    }
}
