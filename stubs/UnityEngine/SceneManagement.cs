// Stand-in for part of the Unity engine: UnityEngine.SceneManagement. The player has one
// scene, the first one, which is never changed (the game's scripts only import the namespace).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return "Main"; } }
        public int buildIndex { get { return 0; } }
        public bool isLoaded { get { return true; } }
        public bool IsValid() { return true; }
    }

    public static class SceneManager
    {
        public static int sceneCount { get { return 1; } }
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
