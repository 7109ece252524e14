// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform, RectTransform, Collider): only what the scripts,
// the start and the tests call, with the engine's calls to Awake, OnEnable, OnDisable and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// A plain field copied to each component when it is added, so a later rename or the
        /// (Clone) suffix does not reach the components; in Unity a component's name is always its
        /// GameObject's name.
        /// </summary>
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            bool wasLoading = Engine.Loading;
            Engine.Loading = true;
            GameObject clone = original.CloneTree(null);
            Engine.Loading = wasLoading;
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.Refresh();
            return clone;
        }

        /// <summary>
        /// Destroys at once and only GameObjects, ignoring components; Unity also destroys
        /// components and delays destruction until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any tag can be set here, and FindGameObjectWithTag gives null for an unknown one; Unity
        /// throws in both cases for a tag not defined in its tag list.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool live;
        internal bool destroyed;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            activeSelf = true;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.Objects.Add(this);
            Refresh();
        }

        public bool activeSelf { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (live && c is Behaviour b)
            {
                b.Wake();
            }
            return c;
        }

        // Calls the named method on every MonoBehaviour here that has it, as Unity's SendMessage.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Engine.Call(b, methodName, value);
                }
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.Find(o => o.live && o.tag == tag);
        }

        // Brings the engine's calls in line with whether the object is now active in the scene.
        internal void Refresh()
        {
            if (Engine.Loading || destroyed)
            {
                return;
            }
            Transform parent = transform.parent;
            bool now = activeSelf && (parent == null || parent.gameObject.live);
            if (now != live)
            {
                live = now;
                foreach (Component c in components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        if (now)
                        {
                            b.Wake();
                        }
                        else if (b.enabled)
                        {
                            Engine.Call(b, "OnDisable");
                        }
                    }
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        internal GameObject CloneTree(Transform parent)
        {
            GameObject clone = new GameObject(name);
            clone.tag = tag;
            clone.activeSelf = activeSelf;
            clone.transform.SetParent(parent);
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    Component copy = c.CloneTo(clone);
                    clone.components.Add(copy);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(clone.transform);
            }
            return clone;
        }

        internal void DestroyTree()
        {
            activeSelf = false;
            Refresh();
            destroyed = true;
            Engine.Objects.Remove(this);
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CloneTo(GameObject owner)
        {
            // A shallow copy: references to other objects in the copied tree still point at the
            // originals, whereas Unity's Instantiate remaps references inside the cloned
            // hierarchy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            gameObject.Refresh();
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class Collider : Component
    {
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value != isEnabled)
                {
                    isEnabled = value;
                    if (gameObject.live)
                    {
                        Engine.Call(this, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        // Awake the first time the object is active, then OnEnable while enabled.
        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (enabled && gameObject.live)
            {
                Engine.Call(this, "OnEnable");
            }
        }

        internal override Component CloneTo(GameObject owner)
        {
            Behaviour copy = (Behaviour)base.CloneTo(owner);
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Timers.Add(new Engine.Timer { Owner = this, Method = methodName, Due = Engine.ScaledTime + time, Rate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Timers.Add(new Engine.Timer { Owner = this, Method = methodName, Due = Engine.ScaledTime + time, Rate = repeatRate });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { Owner = this, Body = routine });
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
