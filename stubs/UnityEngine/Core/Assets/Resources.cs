// Stand-in for UnityEngine.Resources: the game ships no resources here, so a load gives a blank placeholder named after the path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// Never null here: a path with no resource gives a new blank object, where Unity returns
        /// null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (cache.TryGetValue((path, systemTypeInstance), out var o)) return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
                o = EngineHost.MakeAsset(() => new GameObject(name));
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance))
                o = EngineHost.MakeAsset(() => new GameObject(name, systemTypeInstance)).GetComponent(systemTypeInstance);
            else
            {
                o = (Object)Cloner.New(systemTypeInstance);
                o.name = name;
            }
            return cache[(path, systemTypeInstance)] = o;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void Clear() => cache.Clear();
    }
}
