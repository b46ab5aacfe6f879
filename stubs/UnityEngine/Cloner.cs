// Stand-in for the Unity engine's Instantiate: copies a whole hierarchy, or a ScriptableObject,
// with every component's fields, and points references inside the original at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        internal static Object Clone(Object original, Transform parent, bool holdWake = false)
        {
            if (original is ScriptableObject so)
            {
                var copy = (Object)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<object, object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            bool was = EngineHost.BuildingAsset;
            EngineHost.BuildingAsset = false;
            GameObject rootCopy;
            try { rootCopy = CopyTree(root.transform, map); }
            finally { EngineHost.BuildingAsset = was; }
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            rootCopy.name = root.name + "(Clone)";
            if (parent != null) rootCopy.transform.SetParent(parent, false);
            if (!holdWake) EngineHost.Activate(rootCopy);
            return original is GameObject ? rootCopy : (Object)map[original];
        }

        static GameObject CopyTree(Transform t, Dictionary<object, object> map)
        {
            var src = t.gameObject;
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.active = src.active;
            map[src] = go;
            map[t] = go.transform;
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in t)
            {
                var childCopy = CopyTree(child, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Every instance field is copied, private ones included; Unity's Instantiate copies
            // only serialized fields and leaves the others at their initial values.
            for (Type type = from.GetType(); type != null && !engineBases.Contains(type); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            if (from is Behaviour b) ((Behaviour)to).SetEnabledQuietly(b.enabled);
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            Type t = value.GetType();
            if (value is Object || t.IsPrimitive || value is string || t.IsEnum) return value;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Map(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in list) copy.Add(Map(item, map));
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType)
            {
                var copy = t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                if (!t.IsValueType) map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            // Anything else, such as a Dictionary or a class without Serializable, is shared by
            // reference between original and copy, whereas Unity's copy would not share it.
            return value;
        }
    }
}
