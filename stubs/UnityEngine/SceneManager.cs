// Part of the engine stand-in: UnityEngine.SceneManagement (scenes are builders registered through UnityHost.Host).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Runtime.LoadScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Runtime.loads.Add(op);
            return op;
        }
        public static Scene GetActiveScene() => new Scene { name = Runtime.activeScene };
    }
}
