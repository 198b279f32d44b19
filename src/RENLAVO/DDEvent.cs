using System;
using System.Collections.Generic;

namespace RENLAVO
{
    /// <summary>
    /// The game's message bus: a message type (a GameEventType value) and a value go to the
    /// listeners added for that type, in the order they were added.
    /// </summary>
    public static class DDEvent
    {
        private static readonly Dictionary<object, List<Action<object>>> sListeners = new Dictionary<object, List<Action<object>>>();

        /// <summary>
        /// Adds a listener for the message type.
        /// </summary>
        public static void AddListener(object aType, Action<object> aListener)
        {
            if (!sListeners.TryGetValue(aType, out List<Action<object>> tempList))
            {
                tempList = new List<Action<object>>();
                sListeners.Add(aType, tempList);
            }

            tempList.Add(aListener);
        }

        /// <summary>
        /// Removes one listener added for the message type.
        /// </summary>
        public static void RemoveListener(object aType, Action<object> aListener)
        {
            if (sListeners.TryGetValue(aType, out List<Action<object>> tempList))
            {
                tempList.Remove(aListener);
            }
        }

        /// <summary>
        /// Delivers the value to the listeners of that type. Listeners added or removed meanwhile
        /// count from the next message.
        /// </summary>
        public static void SendEvent(object aType, object aValue)
        {
            if (!sListeners.TryGetValue(aType, out List<Action<object>> tempList))
            {
                return;
            }

            foreach (Action<object> tempListener in tempList.ToArray())
            {
                tempListener(aValue);
            }
        }
    }
}
