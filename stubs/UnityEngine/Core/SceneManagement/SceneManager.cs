// Stand-in for UnityEngine.SceneManagement.SceneManager: loads the scenes the host registered.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseLoaded(Scene s, LoadSceneMode mode) => sceneLoaded?.Invoke(s, mode);
        internal static void ClearEvents() => sceneLoaded = null;

        public static int sceneCount => SceneData.loaded.Count;
        public static Scene GetActiveScene() => new Scene(SceneData.active);
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            SceneData.active = scene.data;
            return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(SceneData.loaded[index]);
        public static Scene GetSceneByName(string name) => new Scene(SceneData.loaded.FirstOrDefault(s => s.name == name));

        static string NameOf(int index) => index >= 0 && index < SceneData.names.Count ? SceneData.names[index] : "#" + index;

        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(NameOf(sceneBuildIndex), mode);
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!SceneData.Known(sceneName)) return;
            if (Engine.inFrame) new AsyncOperation(0, () => SceneData.Load(sceneName, mode));
            else SceneData.Load(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!SceneData.Known(sceneName)) return null;
            return new AsyncOperation(2, () => SceneData.Load(sceneName, mode)) { sceneLoad = true };
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded) return null;
            return new AsyncOperation(1, () => SceneData.Unload(scene.data));
        }
    }
}
