// Stand-in for the Unity engine: scene loading.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        // the objects of the current scene go; scenes have no content here
        public static void LoadScene(string sceneName)
        {
            Engine.Clear(false);
            active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene() { return active; }
    }
}
