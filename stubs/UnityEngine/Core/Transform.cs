// Stand-in for UnityEngine.Transform: position, rotation, scale and the object hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        protected Transform() { }

        public Vector3 localPosition { get => LocalPos; set => LocalPos = value; }
        internal virtual Vector3 LocalPos { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        /// <summary>
        /// Read-only here; Unity also lets localEulerAngles and eulerAngles be set.
        /// </summary>
        public Vector3 localEulerAngles => localRot.eulerAngles;

        public Vector3 position
        {
            get => parentT == null ? LocalPos : parentT.TransformPoint(LocalPos);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        /// <summary>
        /// Multiplies scales axis by axis and ignores rotation, unlike Unity, which derives
        /// lossyScale from the world matrix, so rotated non-uniform parents give different values.
        /// </summary>
        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = LocalPos + localRot * Vector3.Scale(localScl, p);
            return parentT == null ? local : parentT.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRot) * (p - LocalPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        /// <summary>
        /// Enumerates a copy, so children added or removed during the loop don't affect it, unlike
        /// Unity, which reads children by index as it goes.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT || (p != null && p.IsChildOf(this))) return;
            bool was = go.activeInHierarchy;
            var wp = position; var wr = rotation; var ws = lossyScale;
            var oldRoot = root.go;
            Siblings().Remove(this);
            parentT = p;
            if (p == null)
            {
                go.sceneData = oldRoot.sceneData;
                go.asset = oldRoot.asset;
            }
            else go.sceneData = null;
            Siblings().Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (was != go.activeInHierarchy) Engine.Propagate(go, !was);
        }

        internal List<Transform> Siblings() => parentT != null ? parentT.children : go.sceneData != null ? go.sceneData.roots : new List<Transform>();
        public void SetAsLastSibling()
        {
            var s = Siblings();
            s.Remove(this);
            s.Add(this);
        }

        internal Transform ReplaceWith(Type type)
        {
            var t = (Transform)Engine.NewComponent(go, type);
            t.parentT = parentT; t.children = children;
            t.LocalPos = LocalPos; t.localRot = localRot; t.localScl = localScl;
            foreach (var c in children) c.parentT = t;
            var s = Siblings();
            s[s.IndexOf(this)] = t;
            go.components[0] = t;
            go.tr = t;
            destroyed = true;
            return t;
        }
    }
}
