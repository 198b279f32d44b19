using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// A single touch (the mouse's left button stands for it) passed each frame to the callbacks,
    /// in the order they were added, until one returns true.
    /// </summary>
    public class DDTouchSingle : MonoBehaviour
    {
        private readonly List<Func<DDTouch, bool>> mCallbacks = new List<Func<DDTouch, bool>>();

        private Vector3 mLastPosition;

        /// <summary>
        /// Adds a callback; it returns true when it has used the touch.
        /// </summary>
        public void AddCallback(Func<DDTouch, bool> aCallback)
        {
            mCallbacks.Add(aCallback);
        }

        private void Update()
        {
            Vector3 tempPosition = Input.mousePosition;
            TouchPhase tempPhase;
            if (Input.GetMouseButtonDown(0))
            {
                tempPhase = TouchPhase.Began;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                tempPhase = TouchPhase.Ended;
            }
            else if (Input.GetMouseButton(0))
            {
                tempPhase = tempPosition == mLastPosition ? TouchPhase.Stationary : TouchPhase.Moved;
            }
            else
            {
                return;
            }

            mLastPosition = tempPosition;
            DDTouch tempTouch = new DDTouch(tempPhase, tempPosition);
            foreach (Func<DDTouch, bool> tempCallback in mCallbacks.ToArray())
            {
                if (tempCallback(tempTouch))
                {
                    break;
                }
            }
        }
    }
}
