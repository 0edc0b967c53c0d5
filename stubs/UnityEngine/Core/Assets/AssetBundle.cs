// Stand-in for UnityEngine.AssetBundle: bundles the host registered by name, opened by the file name of a path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, (Object[] assets, string[] scenes)> registry = new Dictionary<string, (Object[], string[])>();
        static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();

        Object[] assets;
        string[] scenes;

        AssetBundle() { }

        internal static void Register(string name, Object[] assets, string[] scenes) => registry[name] = (assets, scenes);

        internal static void UnloadAll()
        {
            foreach (var b in loaded.Values) b.destroyed = true;
            loaded.Clear();
        }

        /// <summary>
        /// Unlike Unity, which opens the archive at the path, this stub reads no file: it keeps
        /// only the file name and returns the bundle registered under it.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            string name = Path.GetFileName(path);
            if (!registry.TryGetValue(name, out var content))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            if (loaded.ContainsKey(name))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var b = new AssetBundle { assets = content.assets, scenes = content.scenes };
            b.name = name;
            loaded[name] = b;
            return b;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(() => LoadFromFile(path));

        static bool Fits(Object a, Type type) =>
            type.IsInstanceOfType(a) || (a is GameObject g && typeof(Component).IsAssignableFrom(type) && g.GetComponent(type) != null);
        static Object As(Object a, Type type) => type.IsInstanceOfType(a) ? a : ((GameObject)a).GetComponent(type);
        static bool Named(Object a, string name) =>
            string.Equals(a.name, Path.GetFileNameWithoutExtension(name), StringComparison.OrdinalIgnoreCase);

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            var a = assets.FirstOrDefault(x => x && Named(x, name) && Fits(x, type));
            return a == null ? null : As(a, type);
        }
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var a = LoadAsset(name, type);
            return new AssetBundleRequest(a == null ? new Object[0] : new[] { a });
        }

        public AssetBundleRequest LoadAllAssetsAsync(Type type) =>
            new AssetBundleRequest(assets.Where(x => x && Fits(x, type)).Select(x => As(x, type)).ToArray());

        /// <summary>
        /// The argument is ignored: loaded assets stay alive, whereas Unity destroys them when it
        /// is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (loaded.TryGetValue(name, out var b) && b == this) loaded.Remove(name);
            destroyed = true;
        }
    }
}
