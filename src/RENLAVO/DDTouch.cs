using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// One touch as DDTouchSingle passes it on: its phase and its screen position.
    /// </summary>
    public class DDTouch
    {
        public DDTouch(TouchPhase aPhase, Vector2 aPosition)
        {
            phase = aPhase;
            position = aPosition;
        }

        public TouchPhase phase { get; }

        public Vector2 position { get; }
    }
}
