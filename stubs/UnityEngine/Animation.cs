// Part of a stand-in for the Unity engine, not the engine: an Animator that keeps its parameters and its current
// state, and plays nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9,
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    /// <summary>Keeps every parameter set on it (listed in parameters) and a current state: "Idle" at first, then
    /// the state a trigger of the same name leads to, or the one Play names. No clips play: animation events,
    /// state callbacks and the return to Idle at a clip's end are called by whoever drives the game.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimatorControllerParameterType> types = new Dictionary<string, AnimatorControllerParameterType>();
        [NonSerialized] readonly Dictionary<string, float> values = new Dictionary<string, float>();
        [NonSerialized] string state = "Idle";

        public float speed = 1f;

        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var list = new List<AnimatorControllerParameter>();
                foreach (KeyValuePair<string, AnimatorControllerParameterType> p in types)
                {
                    list.Add(new AnimatorControllerParameter { name = p.Key, type = p.Value });
                }
                return list.ToArray();
            }
        }

        void Set(string name, AnimatorControllerParameterType type, float value)
        {
            types[name] = type;
            values[name] = value;
        }

        float Get(string name) => values.TryGetValue(name, out float v) ? v : 0f;

        public void SetTrigger(string name)
        {
            Set(name, AnimatorControllerParameterType.Trigger, 1f);
            state = name;
        }

        public void Play(string stateName) => state = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        public void ResetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, 0f);

        /// <summary>Stand-in only: true from SetTrigger until ResetTrigger.</summary>
        public bool IsTriggerSet(string name) => types.TryGetValue(name, out var t) && t == AnimatorControllerParameterType.Trigger && Get(name) != 0f;

        public void SetBool(string name, bool value) => Set(name, AnimatorControllerParameterType.Bool, value ? 1f : 0f);

        /// <summary>The bool's value; for a trigger, whether it is set (as the engine answers).</summary>
        public bool GetBool(string name) => Get(name) != 0f;

        public void SetFloat(string name, float value) => Set(name, AnimatorControllerParameterType.Float, value);

        public float GetFloat(string name) => Get(name);

        public void SetInteger(string name, int value) => Set(name, AnimatorControllerParameterType.Int, value);

        public int GetInteger(string name) => (int)Get(name);
    }

    /// <summary>A data object that lives outside the scene.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    /// <summary>Callbacks of an animator state; the driver calls them, as the engine would.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
