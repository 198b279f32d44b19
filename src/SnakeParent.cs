using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The snake's root: the objects of the scene that the head works with, and the listed body, head first.
/// </summary>
public class SnakeParent : MonoBehaviour
{
    public GameObject mTrackParent;
    public GameObject mSnakeCamera;
    public GameObject mCamerParent;
    public GameObject mThrowingObjects;
    public GameObject mGameSceneAI;
    /// <summary>
    /// The body, head first; each element's parent carries its SnakeFollow.
    /// </summary>
    public List<GameObject> mSnakeList = new List<GameObject>();

    public GameObject GetTrackParent()
    {
        return mTrackParent;
    }

    public GameObject GetSnakeCamera()
    {
        return mSnakeCamera;
    }

    public GameObject GetCamerParentGameObject()
    {
        return mCamerParent;
    }

    public GameObject GetThrowingObjects()
    {
        return mThrowingObjects;
    }

    public GameObject GetGameSceneAI()
    {
        return mGameSceneAI;
    }

    public List<GameObject> GetSnake()
    {
        return mSnakeList;
    }

    /// <summary>
    /// Joins the newest region: the previous last region's end group goes on into its start group.
    /// </summary>
    public void SetMapKneck()
    {
        List<GameObject> tempRegions = mTrackParent.GetComponent<MapController>().regionList;
        if (tempRegions.Count < 2)
            return;

        MapRegion tempLast = tempRegions[tempRegions.Count - 1].GetComponent<MapRegion>();
        tempRegions[tempRegions.Count - 2].GetComponent<MapRegion>().endGroup.forward = tempLast.startGroup;
    }

    /// <summary>
    /// Drops the last segment and takes one from the body count; at 0 the run ends.
    /// </summary>
    public void CutSnakeBody()
    {
        CutLastSegment();
        if (GamePref.sInstance.mSnakeBodyCount <= 0)
        {
            mSnakeList[0].GetComponent<SnakeController>().SnakeDeath();
        }
    }

    /// <summary>
    /// Drops every segment after the head, the same way, with no check for the end of the run.
    /// </summary>
    public void CutAllSnakeBody()
    {
        while (mSnakeList.Count > 1)
        {
            CutLastSegment();
        }
    }

    /// <summary>
    /// Removes the last listed segment (never the head) with its effect, and shows the lower count on the head.
    /// </summary>
    private void CutLastSegment()
    {
        if (mSnakeList.Count > 1)
        {
            GameObject tempSegment = mSnakeList[mSnakeList.Count - 1];
            mSnakeList.RemoveAt(mSnakeList.Count - 1);
            GamePool.Spawn_蛇身粒子(this).transform.position = tempSegment.transform.position;
            Destroy(tempSegment.transform.parent.gameObject);
        }

        GamePref.sInstance.mSnakeBodyCount--;
        mSnakeList[0].GetComponent<SnakeController>().ShowSnakeBody();
    }
}
