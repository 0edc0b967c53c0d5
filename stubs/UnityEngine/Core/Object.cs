// Stand-in for UnityEngine.Object: identity, destroyed-as-null comparisons, Destroy, Instantiate, Find.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal bool destroyed;
        string objName = "";

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get => this is Component c && c.go != null ? c.go.objName : objName;
            set { if (this is Component c && c.go != null) c.go.objName = value; else objName = value; }
        }

        static bool Null(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !Null(o);
        public static bool operator ==(Object a, Object b) => Null(a) ? Null(b) : !Null(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o is null && destroyed;
        public override int GetHashCode() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Instantiate(original, null, false, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Live().Where(go => go.activeInHierarchy).SelectMany(go => go is T g ? new[] { g } : go.components.OfType<T>()).ToArray();
    }
}
