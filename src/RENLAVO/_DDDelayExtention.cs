using System;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// DDDelay calls bound to a component.
    /// </summary>
    public static class _DDDelayExtention
    {
        /// <summary>
        /// Runs the action after aSeconds of game time, unless the component is destroyed first.
        /// </summary>
        public static void DelayCall(this Component aComponent, float aSeconds, Action aAction)
        {
            DDDelay.Add(null, aSeconds, aAction, true, aComponent);
        }
    }
}
