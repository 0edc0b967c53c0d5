// Stand-in for UnityEngine.JsonUtility: JSON of an object's public and [SerializeField] fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static IEnumerable<FieldInfo> Fields(Type t) =>
            t.GetFields(Flags).Where(Cloner.Serialized);

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : Write(obj, obj.GetType()).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

        static JsonNode Write(object v, Type t)
        {
            if (typeof(Object).IsAssignableFrom(t)) return new JsonObject { ["instanceID"] = v is Object o && o ? o.GetInstanceID() : 0 };
            if (t == typeof(string)) return JsonValue.Create((string)v ?? "");
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (t.IsPrimitive) return JsonSerializer.SerializeToNode(v, t);
            if (typeof(IList).IsAssignableFrom(t))
            {
                var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var a = new JsonArray();
                if (v != null) foreach (var item in (IList)v) a.Add(Write(item, e));
                return a;
            }
            var obj = new JsonObject();
            if (v == null) v = Activator.CreateInstance(t, true);
            foreach (var f in Fields(t)) obj[f.Name] = Write(f.GetValue(v), f.FieldType);
            return obj;
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            var obj = Activator.CreateInstance(type, true);
            return Read(JsonNode.Parse(json), type, obj);
        }

        static object Read(JsonNode n, Type t, object into)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (typeof(Object).IsAssignableFrom(t)) return into;
            if (t == typeof(string)) return n.GetValue<string>();
            if (t.IsEnum) return Enum.ToObject(t, n.GetValue<long>());
            if (t.IsPrimitive) return n.Deserialize(t);
            if (typeof(IList).IsAssignableFrom(t))
            {
                var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = n.AsArray().Select(x => Read(x, e, null)).ToArray();
                IList list = t.IsArray ? Array.CreateInstance(e, items.Length) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Length; i++) if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            var target = into ?? Activator.CreateInstance(t, true);
            var o = n.AsObject();
            foreach (var f in Fields(t))
                if (o.TryGetPropertyValue(f.Name, out var child)) f.SetValue(target, Read(child, f.FieldType, f.GetValue(target)));
            return target;
        }
    }
}
