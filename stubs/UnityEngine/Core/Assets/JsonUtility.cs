// Stand-in for UnityEngine.JsonUtility: JSON of an object's public and [SerializeField] fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(Cloner.Serialized);

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var o = new JsonObject();
            // Values go through System.Text.Json, so nested classes give public properties, not
            // the fields Unity writes.
            foreach (var f in Fields(obj.GetType())) o[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType);
            return o.ToJsonString();
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default;
            var target = (T)Activator.CreateInstance(typeof(T), true);
            var o = JsonNode.Parse(json).AsObject();
            foreach (var f in Fields(typeof(T)))
                if (o.TryGetPropertyValue(f.Name, out var child) && child != null) f.SetValue(target, child.Deserialize(f.FieldType));
            return target;
        }
    }
}
