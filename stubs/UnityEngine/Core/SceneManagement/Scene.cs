// Stand-in for UnityEngine.SceneManagement.Scene: a handle to a loaded scene.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && data.isLoaded;
        public int handle => data?.handle ?? 0;
        public int rootCount => data?.roots.Count ?? 0;
        public bool IsValid() => data != null;
        public GameObject[] GetRootGameObjects() => data == null ? new GameObject[0] : data.roots.Select(r => r.go).ToArray();

        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => handle;
    }
}
