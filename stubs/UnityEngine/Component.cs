// Part of a stand-in for the Unity engine, not the engine: components, behaviours and scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject attachedTo;

        public GameObject gameObject
        {
            get => attachedTo;
            internal set => attachedTo = value;
        }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName, null);
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                // Only a MonoBehaviour is handed to Engine.SyncBehaviour, so for any other
                // Behaviour this stub just flips the flag, whereas in Unity disabling a built-in
                // behaviour also stops its work.
                if (this is MonoBehaviour mb)
                {
                    Engine.SyncBehaviour(mb);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
    }

    /// <summary>The base of the game's scripts: gets the engine messages and runs coroutines.</summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool startQueued;
        [NonSerialized] internal bool onEnableCalled;
        [NonSerialized] internal bool destroying;

        /// <summary>Starts a coroutine; it runs at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Coroutine.running.ToArray())
            {
                if (c.owner == this)
                {
                    c.Stop();
                }
            }
        }

        public static void print(object message) => Debug.Log(message);
    }
}
