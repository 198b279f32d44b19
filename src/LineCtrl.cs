using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The jump arc from the throwing object: worked out when asked, from the object's position and its parent's
/// facing. The arc comes back to its start height mDistance ahead, goes on falling, and stops at the first track
/// point it crosses.
/// </summary>
public class LineCtrl : MonoBehaviour
{
    public float mDistance = 5;
    public float mHeight = 2;
    public int mPointsPerUnit = 5;
    public int mMaxPoints = 999;
    private Transform mTriggerTransform;

    /// <summary>
    /// The points of the arc, up to the crossed track point or mMaxPoints.
    /// </summary>
    public List<Vector3> GetV3()
    {
        var tempPoints = new List<Vector3>();
        mTriggerTransform = null;
        Vector3 tempStart = transform.position;
        Vector3 tempForward = transform.parent.forward;
        tempForward.y = 0;
        tempForward = tempForward.normalized;
        float tempStep = 1.0f / mPointsPerUnit;
        tempPoints.Add(tempStart);
        while (tempPoints.Count < mMaxPoints)
        {
            // A parabola through the start and a point mDistance ahead at the same height, mHeight high midway.
            float tempDistance = tempPoints.Count * tempStep;
            float tempRise = 4 * mHeight * tempDistance / mDistance * (1 - tempDistance / mDistance);
            Vector3 tempPoint = tempStart + tempForward * tempDistance + Vector3.up * tempRise;
            if (Physics.Linecast(tempPoints[tempPoints.Count - 1], tempPoint, out RaycastHit tempHit, 1 << MapGroup.TRACK_POINT_LAYER))
            {
                mTriggerTransform = tempHit.collider.transform;
                tempPoints.Add(tempHit.point);
                break;
            }

            tempPoints.Add(tempPoint);
        }

        return tempPoints;
    }

    /// <summary>
    /// The track point the last arc crossed, or null.
    /// </summary>
    public Transform GetTriggerGameObject()
    {
        return mTriggerTransform;
    }
}
