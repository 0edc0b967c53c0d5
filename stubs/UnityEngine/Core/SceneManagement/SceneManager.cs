// Stand-in for UnityEngine.SceneManagement.SceneManager: loads the scenes the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(SceneData.active);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!SceneData.Known(sceneName)) return;
            // Outside a frame this loads at once; Unity always completes it next frame.
            if (Engine.inFrame) new AsyncOperation(0, () => SceneData.Load(sceneName, mode));
            else SceneData.Load(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!SceneData.Known(sceneName)) return null;
            return new AsyncOperation(2, () => SceneData.Load(sceneName, mode));
        }
    }
}
