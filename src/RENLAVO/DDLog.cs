using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// The game's log, written to the engine's log.
    /// </summary>
    public static class DDLog
    {
        /// <summary>
        /// Writes the message to Debug.Log.
        /// </summary>
        public static void Log(object aMessage)
        {
            Debug.Log(aMessage);
        }
    }
}
