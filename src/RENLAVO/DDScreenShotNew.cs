using UnityEngine.SceneManagement;

namespace RENLAVO
{
    /// <summary>
    /// Remembers the scene the game started from.
    /// </summary>
    public static class DDScreenShotNew
    {
        private static bool sHasFirstScene;
        private static Scene sFirstScene;

        /// <summary>
        /// Remembers the scene; the first call wins, later calls are ignored.
        /// </summary>
        public static void FirstCallFromScene(Scene aScene)
        {
            if (sHasFirstScene)
            {
                return;
            }

            sHasFirstScene = true;
            sFirstScene = aScene;
        }
    }
}
