using UnityEngine.SceneManagement;

namespace RENLAVO
{
    /// <summary>
    /// Scene loading: on top of the loaded scenes, or as the only one.
    /// </summary>
    public static class DDLoadLevel
    {
        /// <summary>
        /// Loads the scene on top of the loaded ones (additive).
        /// </summary>
        public static void PushScene(string aSceneName)
        {
            SceneManager.LoadScene(aSceneName, LoadSceneMode.Additive);
        }

        /// <summary>
        /// Loads the scene as the only one (single).
        /// </summary>
        public static void LoadRoot(string aSceneName)
        {
            SceneManager.LoadScene(aSceneName, LoadSceneMode.Single);
        }
    }
}
