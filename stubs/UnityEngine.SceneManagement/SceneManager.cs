// Stand-in for Unity's scene manager: a load takes effect at the end of the frame, through the
// scene builders that the host registered (EngineHost.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.RequestScene(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            EngineHost.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = EngineHost.activeScene, name = EngineHost.SceneName(EngineHost.activeScene) };
        }
    }
}
