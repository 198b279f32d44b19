using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One track group of a region: its path points (group / Points / holder / point, the holder turned the track's
/// way), the groups it leads to, and its joint and death triggers.
/// </summary>
public class MapGroup : MonoBehaviour
{
    /// <summary>The layer of the track points, which the jump arc looks for.</summary>
    public const int TRACK_POINT_LAYER = 8;

    public Transform[] pointArr;
    public MapGroup forward;
    public List<MapGroup> leftList = new List<MapGroup>();
    public List<MapGroup> rightList = new List<MapGroup>();
    /// <summary>Where the group starts and ends, relative to its region's start.</summary>
    public Vector3 startPos;
    public Vector3 endPos;
    public TrackType mTrackType;
    /// <summary>The joint trigger at its start (tag_轨道紧密衔接的标签).</summary>
    public GameObject mStartTrigger;
    /// <summary>The death trigger at its end (tag_死亡标签).</summary>
    public GameObject mEndTrigger;
    public bool mIsNeedSpecialTreatment;

    /// <summary>
    /// Re-arms both triggers when the group comes (back) into play: a pooled region may have been handed back
    /// with some turned off.
    /// </summary>
    private void OnEnable()
    {
        if (mStartTrigger != null)
        {
            mStartTrigger.SetActive(true);
        }

        if (mEndTrigger != null)
        {
            mEndTrigger.SetActive(true);
        }
    }

    public TrackType GetTrackType() => mTrackType;

    public GameObject GetPositionStartTrigger() => mStartTrigger;

    public GameObject GetPositionEndTrigger() => mEndTrigger;

    public bool GetIsNeedSpecialTreatment() => mIsNeedSpecialTreatment;
}
