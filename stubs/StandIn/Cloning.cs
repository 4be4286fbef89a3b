// Part of the engine stand-in: what Object.Instantiate copies from one component to its clone.
// As in Unity: serialized state (public and [SerializeField] fields, the stand-in's own state), with
// references into the copied hierarchy pointed at the copies; events and runtime-only state start fresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    static class Cloning
    {
        static readonly Assembly Stubs = typeof(Cloning).Assembly;

        public static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !Serialized(f)) continue;
                    object v = f.GetValue(from);
                    if (v is Delegate || v is UnityEngine.Events.UnityEventBase) continue;
                    f.SetValue(to, Remap(v, map));
                }
            }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.DeclaringType.Assembly == Stubs)
                return f.Name != "awoken" && f.Name != "started" && f.Name != "parentT";
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (v is IList list && v.GetType().IsGenericType && !(v is Array))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            if (v is Array arr && arr.Rank == 1)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            return v;
        }
    }
}
