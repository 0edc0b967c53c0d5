// Stand-in for UnityEngine.SceneManagement.LoadSceneMode: replace or add beside.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }
}
