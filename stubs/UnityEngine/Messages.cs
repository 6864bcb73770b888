// Part of a stand-in for the Unity engine, not the engine: calls engine messages by name, as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Finds a script's message method (any visibility, the most derived one) and calls it.</summary>
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The method of that name taking no arguments, searching from the runtime type to its bases.</summary>
        static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            cache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message without arguments if the script has it; an exception is logged, as the engine does.</summary>
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo method = Find(mb.GetType(), name);
            if (method != null)
            {
                Invoke(mb, method, null);
            }
        }

        /// <summary>SendMessage: a method of that name taking the value, or taking nothing.</summary>
        internal static void Send(MonoBehaviour mb, string name, object value)
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(Flags))
                {
                    if (method.Name != name)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = method.GetParameters();
                    if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        Invoke(mb, method, new[] { value });
                        return;
                    }
                    if (ps.Length == 0)
                    {
                        Invoke(mb, method, null);
                        return;
                    }
                }
            }
        }

        static void Invoke(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
