// Stand-in for the engine's player host: what example/ and tests/ use to register content, step frames and give input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string PersistentDataPath { get; set; } = Path.GetFullPath("save");
        public static bool QuitRequested { get; internal set; }

        public static event Action TweenUpdate;
        public static event Action OnReset;
        internal static void RaiseTween() => TweenUpdate?.Invoke();

        public static void RegisterScene(string name, Action build) => SceneData.Register(name, build);

        public static void RegisterBundle(string name, IEnumerable<Object> assets, IEnumerable<string> scenes = null) =>
            AssetBundle.Register(name, assets.ToArray(), scenes?.ToArray() ?? new string[0]);

        public static GameObject MakeAsset(Func<GameObject> build)
        {
            GameObject go;
            Engine.suspend++;
            try { go = build(); }
            finally { Engine.suspend--; }
            return Engine.MakeAsset(go);
        }

        public static void Step(float dt)
        {
            if (!QuitRequested) Engine.Step(dt);
        }

        public static void Run(float seconds, float dt)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Engine.Step(dt);
        }

        public static void SetTouches(params Touch[] touches) => Input.Set(touches);
        public static void PressKey(KeyCode key) => Input.Press(key);

        public static void SetPaused(bool paused)
        {
            Engine.Broadcast("OnApplicationPause", paused);
        }

        public static void Send(GameObject target, string method, object arg)
        {
            foreach (var c in target.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && Lifecycle.Has(c, method)) Lifecycle.Call(c, method, arg);
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs() => PlayerPrefs.All().ToArray();

        public static IEnumerable<GameObject> Roots() =>
            SceneData.loaded.Append(SceneData.dontDestroy).SelectMany(s => s.roots).Select(t => t.go).ToArray();

        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.ClearCache();
            AssetBundle.UnloadAll();
            Resources.Clear();
            Application.ClearEvents();
            QuitRequested = false;
            OnReset?.Invoke();
        }
    }
}
