// Stand-in for UnityEngine.SceneManagement.Scene: a handle to a loaded scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
    }
}
