using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SmartLocalization.Editor;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The host's scenes and bundles, built in code as the editor would lay them out: the game's
    /// components, wired to each other where a job needs it, and blank placeholders elsewhere.
    /// </summary>
    public static partial class Scenes
    {
        public const string First = "FirstScene";

        public static void Register()
        {
            EngineHost.RegisterScene(First, BuildFirst);
            EngineHost.RegisterScene("_Begin", BuildBegin);
            EngineHost.RegisterScene("Main", BuildMain);
            EngineHost.RegisterScene("Empty", () => { });
            EngineHost.RegisterBundle("begin", new Object[0], new[] { "_Begin" });
            EngineHost.RegisterBundle("main", new Object[] { WorldAtlas() }, new[] { "Main" });
            EngineHost.RegisterBundle("locations_common", new Object[0]);
            EngineHost.RegisterBundle("comics", PortalComics());
            EngineHost.RegisterBundle("audio", Enum.GetNames(typeof(AudioTypes)).Select(n => (Object)Clip(n, 1f)));
            EngineHost.RegisterBundle("dogs", Dogs().Concat(Wears()));
            EngineHost.RegisterBundle("location0", new Object[] { Location(-1), Location(0) }, new[] { Background(-1), Background(0) });
            EngineHost.RegisterBundle("location1", new Object[] { Location(1) }, new[] { Background(1) });
        }

        // ---------- building blocks ----------

        public static GameObject Go(string name, Transform parent = null, bool active = true)
        {
            var go = parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        static GameObject UiGo(string name, Transform parent)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// The scene's T, added to on unless some part of the scene has one already.
        /// </summary>
        public static T Need<T>(GameObject on) where T : Component
        {
            return Found<T>() ?? on.AddComponent<T>();
        }

        /// <summary>
        /// The scene's T that some part has placed, or null.
        /// </summary>
        static T Found<T>() where T : Component
        {
            return EngineHost.Roots().SelectMany(r => r.GetComponentsInChildren<T>(true)).FirstOrDefault();
        }

        public static T Add<T>(string name, Transform parent = null) where T : Component
        {
            return Go(name, parent).AddComponent<T>();
        }

        public static AudioClip Clip(string name, float seconds)
        {
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }

        public static Sprite Blank(string name)
        {
            var sprite = Resources.Load<Sprite>("blank/" + name);
            return sprite;
        }

        /// <summary>
        /// Gives every null engine-type field of the game's components under root a blank
        /// placeholder (a child object with that component, a blank asset, an empty array), as a
        /// scene wired to placeholders would. Fields of the game's own types stay as wired.
        /// </summary>
        public static void Fill(GameObject root)
        {
            for (int pass = 0; pass < 3; pass++) FillOnce(root);
        }

        /// <summary>
        /// Components a part has wired whole, where an empty field is meant: Fill leaves them.
        /// </summary>
        public static readonly HashSet<Component> Wired = new HashSet<Component>();

        static void FillOnce(GameObject root)
        {
            foreach (var c in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (c.GetType().Assembly != typeof(LoadingScreen).Assembly || Wired.Contains(c)) continue;
                for (Type t = c.GetType(); t != null && t.Assembly == typeof(LoadingScreen).Assembly; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetCustomAttribute<HideInInspector>() != null) continue;
                        object value = f.GetValue(c);
                        if (value is Object o ? o != null : value != null) continue;
                        object made = Placeholder(f.FieldType, f.Name, c.transform);
                        if (made != null) f.SetValue(c, made);
                    }
                }
            }
        }

        static bool Engine(Type t) => t.Assembly == typeof(GameObject).Assembly;

        /// <summary>
        /// A plain component of the game's own: not abstract and not one that keeps a static
        /// instance (those are placed and wired by the scenes themselves).
        /// </summary>
        static bool Game(Type t)
        {
            if (t.Assembly != typeof(LoadingScreen).Assembly || t.IsAbstract || !typeof(MonoBehaviour).IsAssignableFrom(t)) return false;
            for (Type b = t; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>)) return false;
                if (b.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(f => f.FieldType == b)) return false;
                if (b.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(p => p.PropertyType == b)) return false;
            }
            return true;
        }

        static object Placeholder(Type type, string name, Transform parent)
        {
            if (type.IsArray && (Engine(type.GetElementType()) || type.GetElementType().IsPrimitive || type.GetElementType() == typeof(string)))
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Engine(type.GetGenericArguments()[0]))
                return Activator.CreateInstance(type);
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (Game(type)) return UiGo(name, parent).AddComponent(type);
            if (!Engine(type) || type.IsAbstract || type.IsInterface || !typeof(Object).IsAssignableFrom(type)) return null;
            if (type == typeof(GameObject)) return UiGo(name, parent);
            if (type == typeof(Transform)) return UiGo(name, parent).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = UiGo(name, parent);
                if (type == typeof(LocalizedText)) go.AddComponent<Text>();
                return go.GetComponent(type) ?? go.AddComponent(type);
            }
            return Resources.Load("blank/" + name, type);
        }
    }
}
