// Stand-in for the Unity engine's Object.Instantiate (no Unity counterpart as a type): copies a GameObject tree
// with its components' serialized fields as Unity does: public or [SerializeField] fields (every field of the
// engine's own components) of serializable types; references to objects inside the tree are redirected to the
// copies; UnityEvent listeners on objects of the tree are rebound to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity's Instantiate also copies other Objects such as ScriptableObjects, but this
            // stub throws ArgumentException for any Object that is neither a GameObject nor a
            // Component.
            if (source is null) throw new ArgumentException("The Object you want to instantiate is null or not a GameObject/Component.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.Suspend();
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            if (parent is null) copy.transform.AttachRoot(SceneManager.SceneForNewObjects());
            else { copy.transform.m_Parent = parent; parent.children.Add(copy.transform); }
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map, 0);
            Engine.Resume(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { m_ActiveSelf = source.m_ActiveSelf };
            map[source] = go;
            if (source.transform is RectTransform) go.AddComponent(typeof(RectTransform));
            map[source.transform] = go.transform;
            for (int i = 1; i < source.components.Count; i++)
            {
                var c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
                go.Attach(c);
                map[source.components[i]] = c;
            }
            foreach (var child in source.transform.children)
            {
                var t = CloneTree(child.gameObject, map).transform;
                t.m_Parent = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (; type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (IsSerialized(f)) f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Object).Assembly);

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(Object).Assembly) return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly
                && !(t.Namespace ?? "").StartsWith("System");
        }

        static bool IsElement(Type t) => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(t);

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null field stays null in the copy; Unity's serializer does not keep null for
                // fields of a plain serializable class, so its clone gets a new default instance
                // there.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case string _: return value;
                case UnityEventBase e: return e.CloneFor(map);
                case Array a:
                {
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return copy;
                }
                case IList list:
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Copy(item, map, depth));
                    return copy;
                }
            }
            var t = value.GetType();
            // From depth 7 on, the copy shares the original's instance of a nested plain class;
            // Unity's serialization-based copy never shares such an instance between the original
            // and the clone.
            if (t.IsPrimitive || t.IsEnum || t.Assembly == typeof(Object).Assembly && t.IsValueType || depth >= 7) return value;
            var clone = t.IsValueType ? value : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, clone, t, map, depth + 1);
            return clone;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
