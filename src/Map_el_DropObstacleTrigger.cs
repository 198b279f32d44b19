using DG.Tweening;
using UnityEngine;

/// <summary>
/// The trigger that drops its obstacle, held high above the track, onto its drop point, once.
/// </summary>
public class Map_el_DropObstacleTrigger : MonoBehaviour
{
    public GameObject mDropObstacle;
    public Transform mDropPoint;
    public float mDropTime = 0.5f;
    private bool mIsDropped;

    /// <summary>
    /// Drops the obstacle onto the drop point over mDropTime, the first time only.
    /// </summary>
    public void Drop()
    {
        if (mIsDropped)
        {
            return;
        }

        mIsDropped = true;
        mDropObstacle.transform.DOMove(mDropPoint.position, mDropTime).SetEase(Ease.InQuad);
    }
}
