// Stand-in for the engine's Instantiate: copies hierarchies and serialized fields, pointing inner references at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly HashSet<Type> core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(object) };

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only a GameObject or Component can be copied here; any other Object, such as a
            // ScriptableObject, which Unity clones, fails this cast with InvalidCastException.
            var src = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            Engine.suspend++;
            try
            {
                copy = CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                if (parent != null)
                {
                    copy.tr.SetParent(parent, false);
                    if (worldStays) { copy.tr.position = src.tr.position; copy.tr.rotation = src.tr.rotation; }
                }
                else if (src.tr.parentT != null)
                {
                    copy.tr.position = src.tr.position; copy.tr.rotation = src.tr.rotation; copy.tr.localScale = src.tr.lossyScale;
                }
                if (pos.HasValue) { copy.tr.position = pos.Value; copy.tr.rotation = rot.Value; }
            }
            finally { Engine.suspend--; }
            Engine.ActivateTree(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = src.tr is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            g.selfActive = src.selfActive;
            g.tag = src.tag;
            map[src] = g;
            map[src.tr] = g.tr;
            g.tr.localRot = src.tr.localRot;
            g.tr.localScl = src.tr.localScl;
            g.tr.localPos = src.tr.localPos;
            if (src.tr is RectTransform sr && g.tr is RectTransform gr)
            {
                gr.anchored = sr.anchored; gr.size = sr.size; gr.aMin = sr.aMin; gr.aMax = sr.aMax; gr.piv = sr.piv;
            }
            foreach (var c in src.components.Skip(1))
            {
                var n = Engine.NewComponent(g, c.GetType());
                if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.tr.children)
                CloneTree(child.go, map).tr.SetParent(g.tr, false);
            return g;
        }

        internal static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return RuntimeHelpers.GetUninitializedObject(t);
            return Activator.CreateInstance(t, true);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var t = src.GetType(); t != null && !core.Contains(t); t = t.BaseType)
            {
                bool all = t.Assembly == engine;
                foreach (var f in t.GetFields(Flags))
                    if (!f.IsLiteral && (all || Serialized(f)) && !f.IsDefined(typeof(NonSerializedAttribute)))
                        f.SetValue(dst, Copy(f.GetValue(src), map, depth));
            }
        }

        internal static bool Serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute)) && SerializableType(f.FieldType, true);

        static bool SerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && SerializableType(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return allowCollection && SerializableType(t.GetGenericArguments()[0], false);
            if (t.Assembly == engine) return true;
            return t.IsDefined(typeof(SerializableAttribute)) && !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System");
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return value;
                case Delegate d: return Remap(d, map);
            }
            var t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || depth > 10) return value;
            if (value is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var item in list) n.Add(Copy(item, map, depth + 1));
                return n;
            }
            if (value is IDictionary dict && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) n[e.Key] = Copy(e.Value, map, depth + 1);
                return n;
            }
            if ((t.Namespace ?? "").StartsWith("System") || (t.IsValueType && t.Assembly == engine)) return value;
            var copy = t.IsValueType ? value : New(t);
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }

        static Delegate Remap(Delegate d, Dictionary<Object, Object> map) =>
            Delegate.Combine(d.GetInvocationList().Select(x =>
                x.Target is Object o && map.TryGetValue(o, out var n) ? Delegate.CreateDelegate(x.GetType(), n, x.Method) : x).ToArray());
    }
}
