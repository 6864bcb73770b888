// Part of a stand-in for the Unity engine, not the engine: scenes are names; the driver builds their objects on sceneLoaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load completes on a frame after the one that asked for it, once allowSceneActivation is true:
    /// every object but the DontDestroyOnLoad ones is destroyed, the scene becomes active, sceneLoaded is raised.</summary>
    public static class SceneManager
    {
        static readonly List<(AsyncOperation, string)> loads = new List<(AsyncOperation, string)>();
        static Scene active = new Scene { name = "" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { startFrame = Time.frameCount };
            loads.Add((op, sceneName));
            return op;
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        /// <summary>Called by Engine.Step at the end of the frame.</summary>
        internal static void ProcessLoads()
        {
            foreach ((AsyncOperation op, string sceneName) in loads.ToArray())
            {
                if (op.startFrame >= Time.frameCount)
                {
                    continue;
                }
                op.progress = 0.9f;
                if (!op.allowSceneActivation)
                {
                    continue;
                }
                loads.Remove((op, sceneName));
                foreach (GameObject go in Engine.objects.ToArray())
                {
                    if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.prefabRoot)
                    {
                        Engine.DestroyNow(go);
                    }
                }
                active = new Scene { name = sceneName };
                op.isDone = true;
                op.progress = 1f;
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            }
        }

        internal static void Reset()
        {
            loads.Clear();
            active = new Scene { name = "" };
            sceneLoaded = null;
        }
    }
}
