// Stands in for UnityEngine.SceneManagement: a scene load is carried out at the end of the frame by the host's scene list.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex => System.Array.IndexOf(SceneManager.BuildOrder, name);
    }

    public static class SceneManager
    {
        internal static readonly string[] BuildOrder = { "MainMenu", "Interim", "CityWorld", "big_bg" };

        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(BuildOrder[sceneBuildIndex]);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestScene(sceneName);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}
