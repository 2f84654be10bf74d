// Stands in for UnityEngine.SceneManagement.SceneManager: loads the plain scene files (see SceneFile.cs) through the player loop.
namespace UnityEngine.SceneManagement
{
    public static partial class SceneManager
    {
        /// <summary>Loads at the end of the current frame, or at once outside a frame.</summary>
        public static void LoadScene(string sceneName) { Player.LoadScene(sceneName); }

        /// <summary>Progress stops at 0.9 while allowSceneActivation is false; once allowed, the scene loads at the end of a frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Player.LoadSceneAsync(sceneName); }
    }
}
