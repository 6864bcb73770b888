// Part of a stand-in for the Unity engine, not the engine: Instantiate's deep copy of an object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Copies a GameObject with its children and components. Fields of the copies that point inside
    /// the original tree point at the copies; other references are shared; arrays and lists are new.</summary>
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(source, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.SetParentRaw(parent);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            Engine.Sync(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveRaw(source.activeSelf);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                if (cc is Transform t)
                {
                    copy.AttachTransform(t);
                }
                else
                {
                    copy.components.Add(cc);
                }
                map[c] = cc;
                pairs.Add((c, cc));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map, pairs);
                childCopy.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        /// <summary>Engine components keep all their state; scripts keep their serialized fields
        /// (public or [SerializeField], of a type the engine serializes).</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || f.IsLiteral)
                    {
                        continue;
                    }
                    if (!engineType && !SerializedField(f))
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other value is returned as it is, so a [Serializable] class instance held in a
            // field is shared by the original and the copy; Unity serializes such values, so its
            // copy gets an instance of its own.
            return value;
        }

        /// <summary>A script's field that Unity's serializer keeps: public or [SerializeField], not
        /// [NonSerialized], of a type the engine serializes.</summary>
        internal static bool SerializedField(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))
                && Serialized(f.FieldType);
        }

        /// <summary>Types the engine serializes: primitives, enums, strings, engine objects, structs and
        /// [Serializable] classes, and arrays or lists of those.</summary>
        internal static bool Serialized(Type t)
        {
            if (t.IsArray)
            {
                // An array of arrays counts as serialized here, because only the element type is
                // checked; Unity does not serialize jagged or nested arrays, so it leaves such
                // fields out.
                return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly)
            {
                return false;
            }
            return t.Assembly == typeof(Object).Assembly ? t.IsValueType : t.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
