// Stand-in for the Unity engine, not Unity's code: objects and components, written from what the
// game's scripts call. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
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
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        // A prefab is one object: its components are made anew, their public settings copied.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only this object is copied: children of the original are not, and the clone starts
            // active even when the original is inactive, whereas Unity clones the whole hierarchy
            // and keeps the original's active state.
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsInitOnly && (field.IsPublic || type.Assembly == typeof(Object).Assembly))
                        {
                            field.SetValue(clone, field.GetValue(component));
                        }
                    }
                }
                copy.Add(clone);
            }
            copy.Wake();
            return copy;
        }

        // Destruction waits for the end of the running step, as in Unity.
        public static void Destroy(GameObject gameObject)
        {
            if (gameObject.doomed)
            {
                return;
            }
            gameObject.doomed = true;
            Engine.doomed.Add(gameObject);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.persistent = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in GameObject.live.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (gameObject is T t)
                {
                    found.Add(t);
                }
                found.AddRange(gameObject.GetComponents<T>());
            }
            return found.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, persistent, doomed;
        private bool active = true;

        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            live.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            // Only a whole-name match is found here; Unity also takes a path with slashes and
            // finds an object by its place in the hierarchy.
            return live.Find(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable messages are sent here, unlike Unity, which sends them to
            // enabled behaviours when the object is switched on or off.
            active = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            Wake();
            return component;
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            // Components on inactive objects are found too, unlike Unity, which by default skips
            // components on inactive objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // The options are ignored, so a missing receiver is never reported; Unity logs an
            // error for RequireReceiver when no component has the method.
            foreach (Component component in components.ToArray())
            {
                Engine.Send(component, methodName, value);
            }
        }

        // Awake runs once for each component of a live object that is active in the hierarchy,
        // but not for prefab assets, nor while a scene is being built.
        internal void Wake()
        {
            if (asset || destroyed || Engine.loading || !activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components.ToArray())
            {
                if (!component.awoken)
                {
                    component.awoken = true;
                    Engine.Send(component, "Awake", null);
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Wake();
            }
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            doomed = destroyed = true;
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            transform.SetParent(null);
            live.Remove(this);
            foreach (Component component in components)
            {
                component.destroyed = true;
                if (component.awoken)
                {
                    Engine.Send(component, "OnDestroy", null);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so changing it sends no OnEnable or OnDisable, as Unity
        /// would.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The object's activity is not checked; Unity refuses to start a coroutine on an
            // inactive object.
            if (routine.MoveNext())
            {
                Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
            }
            return new Coroutine();
        }
    }

    public class Coroutine
    {
    }

    // Positions are world positions: a parent gives its children their activity, not their place.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }
    }
}
