// Stand-in for the engine's native core: object registry, activation, destruction and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static GameObject constructing;
        internal static int suspend;
        internal static bool inFrame;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> live = new List<Component>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();
        internal static readonly List<Action> endOfFrame = new List<Action>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static float fixedAccum;

        internal static IEnumerable<GameObject> Live() => objects.ToArray().Where(g => !g.destroyed && !g.IsAsset);

        internal static Component NewComponent(GameObject go, Type type)
        {
            var prev = constructing;
            constructing = go;
            try { return (Component)Activator.CreateInstance(type, true); }
            finally { constructing = prev; }
        }

        internal static void AddRoot(GameObject go)
        {
            objects.Add(go);
            go.sceneData = SceneData.active;
            go.sceneData.roots.Add(go.tr);
        }

        static bool Enabled(Component c) => !(c is Behaviour b) || b.isEnabled;

        internal static void Activate(Component c)
        {
            if (suspend > 0 || c.destroyed || !c.go.activeInHierarchy || c.go.IsAsset) return;
            if (!c.awoken)
            {
                c.awoken = true;
                live.Add(c);
                Lifecycle.Call(c, "Awake");
                if (c.destroyed || !c.go.activeInHierarchy) return;
            }
            if (!c.enabledCalled && Enabled(c))
            {
                c.enabledCalled = true;
                Lifecycle.Call(c, "OnEnable");
                if (!c.started) pendingStart.Add(c);
            }
        }

        internal static void Deactivate(Component c, bool objectInactive)
        {
            if (objectInactive && c is MonoBehaviour m) Coroutines.StopAll(m);
            if (!c.enabledCalled) return;
            c.enabledCalled = false;
            Lifecycle.Call(c, "OnDisable");
        }

        internal static void Propagate(GameObject go, bool active)
        {
            if (active && !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (active) Activate(c); else Deactivate(c, true);
            foreach (var child in go.tr.children.ToArray())
                if (child.go.selfActive) Propagate(child.go, active);
        }

        internal static void ActivateTree(GameObject go)
        {
            if (go.activeInHierarchy) Propagate(go, true);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            pendingDestroy.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Propagate(go, false);
                go.tr.Siblings().Remove(go.tr);
                EndTree(go);
            }
            else if (obj is Transform t)
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (obj is Component c)
            {
                Deactivate(c, true);
                End(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void EndTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) End(c);
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.tr.children.ToArray()) EndTree(child.go);
        }

        static void End(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour m) { Coroutines.StopAll(m); Invoker.Cancel(m, null); }
            if (c.awoken) Lifecycle.Call(c, "OnDestroy");
            c.destroyed = true;
            live.Remove(c);
        }

        internal static GameObject MakeAsset(GameObject go)
        {
            if (go.tr.parentT != null) go.tr.SetParent(null, true);
            foreach (var g in go.Tree(true))
                foreach (var c in g.components)
                {
                    if (c is MonoBehaviour m) { Coroutines.StopAll(m); Invoker.Cancel(m, null); }
                    live.Remove(c);
                    pendingStart.Remove(c);
                    c.enabledCalled = false;
                }
            go.tr.Siblings().Remove(go.tr);
            go.sceneData = null;
            go.asset = true;
            return go;
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            if (go == null) return;
            var root = go.tr.root;
            if (root.go.asset || root.go.sceneData == SceneData.dontDestroy) return;
            root.go.sceneData.roots.Remove(root);
            root.go.sceneData = SceneData.dontDestroy;
            SceneData.dontDestroy.roots.Add(root);
        }

        internal static void Each(string method)
        {
            foreach (var c in live.ToArray())
                if (c.started && c.enabledCalled && !c.destroyed && Lifecycle.Has(c, method)) Lifecycle.Call(c, method);
        }

        internal static void Broadcast(string method, object arg)
        {
            foreach (var c in live.ToArray())
                if (!c.destroyed && c.go.activeInHierarchy && Lifecycle.Has(c, method)) Lifecycle.Call(c, method, arg);
        }

        internal static void Step(float dt)
        {
            inFrame = true;
            Time.Advance(dt);
            Input.NextFrame();
            RunStarts();
            fixedAccum += Time.deltaTime;
            while (fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Each("FixedUpdate");
                Time.inFixed = false;
            }
            Each("Update");
            Coroutines.Resume(Coroutines.Wait.Frame);
            Invoker.Run();
            EngineHost.RaiseTween();
            Each("LateUpdate");
            Coroutines.Resume(Coroutines.Wait.EndOfFrame);
            foreach (var a in endOfFrame.ToArray()) a();
            endOfFrame.Clear();
            // Delayed destroys run after end-of-frame coroutines and actions; Unity instead
            // finishes them after the Update loop and before rendering, so before
            // WaitForEndOfFrame resumes.
            RunDestroys();
            foreach (var op in operations.ToArray()) op.Tick();
            inFrame = false;
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var c in batch)
                {
                    if (c.started || c.destroyed || !c.enabledCalled) continue;
                    c.started = true;
                    if (Lifecycle.Call(c, "Start") is System.Collections.IEnumerator e && c is MonoBehaviour m)
                        Coroutines.Start(m, e);
                }
            }
        }

        static void RunDestroys()
        {
            var due = pendingDestroy.Where(p => p.time <= Time.time).ToList();
            pendingDestroy.RemoveAll(p => p.time <= Time.time);
            foreach (var p in due) DestroyNow(p.obj);
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                if (go.IsAsset) continue;
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            live.Clear(); pendingStart.Clear(); pendingDestroy.Clear();
            endOfFrame.Clear(); operations.Clear();
            fixedAccum = 0f; suspend = 0; inFrame = false; constructing = null;
            Coroutines.Clear();
            Invoker.Clear();
            SceneData.ResetAll();
        }
    }
}
