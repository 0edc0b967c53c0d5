// Stand-in for UnityEngine.GameObject: components, activation and lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool selfActive = true;
        internal bool asset;
        internal SceneData sceneData;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            tr = (Transform)Engine.NewComponent(this, rect ? typeof(RectTransform) : typeof(Transform));
            this.components.Add(tr);
            Engine.AddRoot(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        /// <summary>
        /// Any string is accepted here, while Unity throws when given a tag that is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => !destroyed && selfActive && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
        internal bool IsAsset => tr.root.go.asset;

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy) Engine.Propagate(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(tr)) return null;
                return tr.ReplaceWith(componentType);
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = Engine.NewComponent(this, componentType);
            components.Add(c);
            Engine.Activate(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in tr.children.ToArray())
                foreach (var g in child.go.Tree(includeInactive)) yield return g;
        }
        internal IEnumerable<GameObject> Up()
        {
            for (var t = tr; t != null; t = t.parentT) yield return t.go;
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        public T GetComponentInParent<T>() => activeInHierarchy ? Up().SelectMany(g => g.GetComponents<T>()).FirstOrDefault() : default;

        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            var path = parts.Where(p => p.Length > 0).ToArray();
            foreach (var go in Engine.Live())
            {
                if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
                var t = go.tr;
                int i = path.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parentT;
                    if (t == null || t.go.name != path[i]) break;
                }
                if (i < 0 && (!rooted || t.parentT == null)) return go;
            }
            return null;
        }
    }
}
