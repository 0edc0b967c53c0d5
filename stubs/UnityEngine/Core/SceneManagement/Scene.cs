// Stand-in for UnityEngine.SceneManagement.Scene: a handle to a loaded scene.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
        public int handle => data?.handle ?? 0;

        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => handle;
    }
}
