// Stand-in for the engine's loaded-scene records: roots per scene, the active scene and scene builders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static SceneData active, dontDestroy;

        internal readonly string name;
        internal readonly List<Transform> roots = new List<Transform>();

        SceneData(string name) { this.name = name; }

        static SceneData() => ResetAll();

        internal static void ResetAll()
        {
            loaded.Clear();
            active = new SceneData("");
            loaded.Add(active);
            dontDestroy = new SceneData("DontDestroyOnLoad");
        }

        internal static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        internal static bool Known(string name)
        {
            if (builders.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        internal static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in loaded.ToArray())
                    foreach (var r in s.roots.ToArray()) Engine.DestroyNow(r.go);
                loaded.Clear();
            }
            var scene = new SceneData(name);
            loaded.Add(scene);
            var previous = active;
            active = scene;
            Engine.suspend++;
            try { builders[name](); }
            catch (Exception e) { Debug.LogException(e); }
            finally { Engine.suspend--; }
            if (mode == LoadSceneMode.Additive) active = previous;
            foreach (var r in scene.roots.ToArray()) Engine.ActivateTree(r.go);
        }
    }
}
