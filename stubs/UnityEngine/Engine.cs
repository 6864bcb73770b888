// Part of a stand-in for the Unity engine, not the engine: the player loop, driven by hand (stand-in only API).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Runs frames: the start program and the tests call Step as the engine's player loop would.</summary>
    public static class Engine
    {
        /// <summary>Every object not yet destroyed, prefabs included, in creation order.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();

        /// <summary>One frame: Start of new behaviours, FixedUpdate, Physics2D.Simulate, Update, coroutines,
        /// LateUpdate, the destroys asked for, then scene loads.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();

            RunStarts();
            if (Time.deltaTime > 0f)
            {
                Time.fixedDeltaTime = Time.deltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
            }
            Broadcast("Update");
            Coroutine.RunFrame();
            Broadcast("LateUpdate");
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            SceneManager.ProcessLoads();
        }

        /// <summary>Steps until that much unscaled time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Step(dt);
            }
        }

        /// <summary>Forgets every object (kept-on-load ones and prefabs too), time, input, saved-prefs cache,
        /// loaded resources, scene state and sceneLoaded subscribers.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            startQueue.Clear();
            destroyQueue.Clear();
            Coroutine.running.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Screen.width = 1920;
            Screen.height = 1080;
            SceneManager.Reset();
        }

        /// <summary>A prefab: kept outside the scene (no messages, not found); Instantiate gives live copies.</summary>
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name);
            go.prefabRoot = true;
            return go;
        }

        /// <summary>Objects of the scene that are active in the hierarchy.</summary>
        internal static List<GameObject> LiveObjects()
        {
            var live = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (go.IsLive)
                {
                    live.Add(go);
                }
            }
            return live;
        }

        /// <summary>Brings the messages of an object and its children up to date with their state; children
        /// first, so a parent that reaches into its parts in Awake finds them awake.</summary>
        internal static void Sync(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                Sync(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    SyncBehaviour(mb);
                }
            }
        }

        /// <summary>Awake when the behaviour first lives on an active object; OnEnable/OnDisable as it turns
        /// on or off; queued for Start; coroutines stopped when its object stops being active.</summary>
        internal static void SyncBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed)
            {
                return;
            }
            bool live = mb.gameObject.IsLive && !mb.destroying;
            if (live && !mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
                live = mb.gameObject.IsLive && !mb.destroying;
            }
            bool on = live && mb.enabled;
            if (on && !mb.onEnableCalled)
            {
                mb.onEnableCalled = true;
                Messages.Call(mb, "OnEnable");
                if (!mb.started && !mb.startQueued)
                {
                    mb.startQueued = true;
                    startQueue.Add(mb);
                }
            }
            else if (!on && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Messages.Call(mb, "OnDisable");
            }
            if (!live)
            {
                mb.StopAllCoroutines();
            }
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                MonoBehaviour mb = startQueue[0];
                startQueue.RemoveAt(0);
                mb.startQueued = false;
                if (mb.destroyed || mb.started || !mb.onEnableCalled)
                {
                    continue;
                }
                mb.started = true;
                Messages.Call(mb, "Start");
            }
        }

        /// <summary>Calls the message on every started, enabled behaviour of the live objects.</summary>
        static void Broadcast(string message)
        {
            foreach (GameObject go in LiveObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.started && mb.onEnableCalled && !mb.destroyed && go.IsLive)
                    {
                        Messages.Call(mb, message);
                    }
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!(obj is null) && !obj.destroyed && !destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        /// <summary>OnDisable and OnDestroy, then the object (with its children) or component is gone.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.destroying = true;
                Sync(go);
                CallOnDestroy(go);
                go.transform.SetParentRaw(null);
                Forget(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.destroying = true;
                    SyncBehaviour(mb);
                    mb.StopAllCoroutines();
                    if (mb.awoken)
                    {
                        Messages.Call(mb, "OnDestroy");
                    }
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    Messages.Call(mb, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                CallOnDestroy(child.gameObject);
            }
        }

        static void Forget(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                Forget(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }
    }
}
