// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene loading by name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object not kept is dropped and the host builds
        /// the named scene.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadAtEndOfFrame(sceneName);
    }
}
