using DG.Tweening;
using UnityEngine;

/// <summary>
/// The trigger that sets its obstacle moving to its end point, once.
/// </summary>
public class Map_el_MoveObstacleTrigger : MonoBehaviour
{
    public Map_el_MoveObstacle mMoveObstacle;
    public Transform mEndPoint;
    public float mMoveTime = 0.5f;
    private bool mIsUsed;

    /// <summary>True once it has set its obstacle moving.</summary>
    public bool GetIsUser() => mIsUsed;

    /// <summary>
    /// Moves the obstacle to the end point over mMoveTime, the first time only.
    /// </summary>
    public void Move()
    {
        if (mIsUsed)
        {
            return;
        }

        mIsUsed = true;
        mMoveObstacle.transform.DOMove(mEndPoint.position, mMoveTime).SetEase(Ease.Linear);
    }
}
