// Plain stand-in for Unity's scene loading (UnityEngine.SceneManagement): the host builds each scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        static int active;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            active = sceneBuildIndex;
            Engine.BuildScene(sceneBuildIndex);
            Debug.Log("Loaded scene " + sceneBuildIndex);
        }
    }
}
