// Engine stand-in (Unity): scene loading. A load destroys the roots not kept by DontDestroyOnLoad, asks the host
// to build the scene of that build index (EngineHost.SceneBuilder), then raises sceneLoaded.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public bool IsValid() => buildIndex >= 0 && name != null;
    }

    public static class SceneManager
    {
        static Scene active = new Scene { buildIndex = -1 };
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static Scene Make(int index) => new Scene { buildIndex = index, name = EngineHost.SceneNames.TryGetValue(index, out var n) ? n : null };
        static int IndexOf(string name) => EngineHost.SceneNames.Where(kv => kv.Value == name).Select(kv => kv.Key).DefaultIfEmpty(-1).First();
        internal static void SetLoaded(int index) => active = Make(index);
        internal static void RaiseLoaded(int index) { var s = Make(index); EngineHost.Safe(() => sceneLoaded?.Invoke(s, LoadSceneMode.Single)); }
        internal static void ClearHandlers() => sceneLoaded = null;

        public static Scene GetActiveScene() => active;
        public static Scene GetSceneByName(string name) => active.name == name ? active : new Scene { buildIndex = -1 };
        public static bool SetActiveScene(Scene scene) => scene.IsValid();
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => EngineHost.RequestScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => EngineHost.RequestScene(IndexOf(sceneName));
        public static AsyncOperation UnloadSceneAsync(string sceneName) => new AsyncOperation { isDone = true };
    }
}
