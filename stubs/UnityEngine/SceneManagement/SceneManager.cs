// A stand-in for the Unity engine: scene loads take effect at the end of the frame, through the builders the host added with Engine.AddScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // An unknown name throws in Engine.Frame; Unity logs an error.
            Engine.s_PendingScene = sceneName;
        }
    }
}
