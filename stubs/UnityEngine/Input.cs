// Part of a stand-in for the Unity engine, not the engine: input is a state that the driver sets.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Axes and buttons set by the driver (stand-in only SetAxis/Press/Release). A press shows as
    /// GetButtonDown during the next frame, then GetButton until released; a release as GetButtonUp for one frame.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> pressed = new HashSet<string>();
        static HashSet<string> released = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();
        static HashSet<string> up = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);

        /// <summary>Stand-in only: the value GetAxis returns from now on.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Stand-in only: presses a button (GetButtonDown during the next frame, GetButton until Release).</summary>
        public static void Press(string buttonName)
        {
            held.Add(buttonName);
            pressed.Add(buttonName);
        }

        /// <summary>Stand-in only: releases a button (GetButtonUp during the next frame).</summary>
        public static void Release(string buttonName)
        {
            held.Remove(buttonName);
            released.Add(buttonName);
        }

        /// <summary>Called by Engine.Step at the start of a frame.</summary>
        internal static void NextFrame()
        {
            down = pressed;
            up = released;
            pressed = new HashSet<string>();
            released = new HashSet<string>();
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            pressed.Clear();
            released.Clear();
            down.Clear();
            up.Clear();
        }
    }
}
