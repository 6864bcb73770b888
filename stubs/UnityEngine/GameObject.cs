// Part of a stand-in for the Unity engine, not the engine: game objects and their components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>An object of the scene (or of a prefab): a transform, components, children.</summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool prefabRoot;
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal bool destroying;
        [NonSerialized] bool active = true;

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when a tag that is not defined
        /// in the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform)
            {
                AttachTransform(new Transform());
            }
            Engine.objects.Add(this);
        }

        internal void AttachTransform(Transform t)
        {
            t.gameObject = this;
            if (components.Count > 0 && components[0] is Transform old)
            {
                t.localPosition = old.localPosition;
                t.localRotation = old.localRotation;
                t.parentTransform = old.parentTransform;
                t.children.AddRange(old.children);
                foreach (Transform child in t.children)
                {
                    child.parentTransform = t;
                }
                if (old.parentTransform != null)
                {
                    int i = old.parentTransform.children.IndexOf(old);
                    old.parentTransform.children[i] = t;
                }
                old.destroyed = true;
                components[0] = t;
            }
            else
            {
                components.Insert(0, t);
            }
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroying && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        /// <summary>True on objects that get engine messages: active, in the scene (not a prefab), not being destroyed.</summary>
        internal bool IsLive => activeInHierarchy && !transform.root.gameObject.prefabRoot;

        internal bool IsPrefab => transform.root.gameObject.prefabRoot;

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Engine.Sync(this);
        }

        internal void SetActiveRaw(bool value) => active = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        /// <summary>The first T on this object or its descendants (active ones, unless includeInactive).</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.CollectInChildren(list, includeInactive);
            }
        }

        /// <summary>The first T on this object or its ancestors.</summary>
        public T GetComponentInParent<T>()
        {
            // The walk also visits inactive ancestors, so a component on an inactive parent is
            // returned here, while Unity's parameterless GetComponentInParent skips components on
            // inactive objects.
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds a component (and those it requires); on a live object its Awake and OnEnable run now.</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                AttachTransform(new RectTransform());
                return transform;
            }
            // Only m_Type0 of each RequireComponent is added in this stub, while Unity also adds
            // the second and third required types.
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is MonoBehaviour)
            {
                SerializeDefaults(c);
            }
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.SyncBehaviour(mb);
            }
            return c;
        }

        /// <summary>Like Unity's serializer, a script's serialized arrays and lists start empty, not null.</summary>
        static void SerializeDefaults(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool collection = f.FieldType.IsArray || f.FieldType.IsGenericType;
                    if (collection && Cloner.SerializedField(f) && f.GetValue(c) == null)
                    {
                        f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
                    }
                }
            }
        }

        /// <summary>Calls the named method on every enabled MonoBehaviour of the object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!IsLive)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed)
                {
                    Messages.Send(mb, methodName, value);
                }
            }
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        /// <summary>The live object with that name.</summary>
        public static GameObject Find(string name)
        {
            // Only exact names match here, while Unity's GameObject.Find also reads a name
            // containing '/' as a path through the hierarchy.
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            var list = new List<GameObject>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.tag == tag)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }
    }
}
