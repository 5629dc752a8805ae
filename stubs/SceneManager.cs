// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement), not the engine.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads the host's scenes by build index.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>
        /// Replaces the whole scene with the scene of that index, from the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            PlayerLoop.sceneToLoad = sceneBuildIndex;
        }
    }
}
