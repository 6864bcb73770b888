// Part of a stand-in for the Unity engine, not the engine: coroutines and what they can wait for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Waits that many seconds of scaled time (Time.time); the object holds no state, so it can be reused.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Something a coroutine waits on while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    /// <summary>Waits that many seconds of unscaled time.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float waitUntil = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0f)
                {
                    waitUntil = Time.realtimeSinceStartup + waitTime;
                }
                bool wait = Time.realtimeSinceStartup < waitUntil;
                if (!wait)
                {
                    waitUntil = -1f;
                }
                return wait;
            }
        }

        public override void Reset()
        {
            waitUntil = -1f;
        }
    }

    /// <summary>A running coroutine; the engine resumes it after Update each frame once what it yielded is over.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object waitingOn;
        float resumeTime;
        int yieldFrame;

        Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            running.Add(c);
            c.Advance();
            return c;
        }

        internal void Stop()
        {
            done = true;
            running.Remove(this);
        }

        void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || done)
            {
                Stop();
                return;
            }
            yieldFrame = Time.frameCount;
            waitingOn = routine.Current;
            switch (waitingOn)
            {
                case WaitForSeconds w:
                    resumeTime = Time.time + w.seconds;
                    break;
                case CustomYieldInstruction custom:
                    _ = custom.keepWaiting;
                    break;
                case IEnumerator nested:
                    waitingOn = Start(owner, nested);
                    break;
            }
        }

        /// <summary>True once what the coroutine yielded is over (never in the frame it yielded).</summary>
        bool Ready()
        {
            if (Time.frameCount <= yieldFrame)
            {
                return false;
            }
            switch (waitingOn)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeTime;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return true;
            }
        }

        /// <summary>Resumes every coroutine whose wait is over.</summary>
        internal static void RunFrame()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && c.Ready())
                {
                    c.Advance();
                }
            }
        }
    }

    /// <summary>A scene load in progress (see SceneManager.LoadSceneAsync).</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }

        internal int startFrame;
    }
}
