using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The track parent: the regions now in the map, the special-track path, and the spawning of the next region.
/// </summary>
public class MapController : MonoBehaviour
{
    public static MapController Instance;

    /// <summary>The regions now in the map, in track order; the scene holds the first.</summary>
    public List<GameObject> regionList = new List<GameObject>();
    public List<Transform> mSpecialTrackPath = new List<Transform>();
    /// <summary>The region prefabs (under "MapRegions/") ExtandMap picks from.</summary>
    public List<string> mRegionNames = new List<string>();
    private readonly List<MapRegion> mSpawnedRegions = new List<MapRegion>();

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Appends the points not listed yet, in their order.
    /// </summary>
    public void AddSpecialTrackPath(Transform[] aPoints)
    {
        foreach (var tempPoint in aPoints)
        {
            if (!mSpecialTrackPath.Contains(tempPoint))
            {
                mSpecialTrackPath.Add(tempPoint);
            }
        }
    }

    /// <summary>
    /// Removes the given points wherever they are listed.
    /// </summary>
    public void CutSpecialTrackPath(Transform[] aPoints)
    {
        foreach (var tempPoint in aPoints)
        {
            mSpecialTrackPath.Remove(tempPoint);
        }
    }

    /// <summary>
    /// Spawns a region picked from mRegionNames where the last one ends, under the track parent, and lists it.
    /// </summary>
    public void ExtandMap()
    {
        var tempLast = regionList[regionList.Count - 1].GetComponent<MapRegion>();
        var tempRegion = this.SpawnMapRegion_地图区域(mRegionNames[Random.Range(0, mRegionNames.Count)]);
        // One from the pool may still lead on to the region that followed it last time.
        tempRegion.endGroup.forward = null;
        tempRegion.start = tempLast.start + tempLast.mLength;
        tempRegion.transform.position = tempRegion.start;
        tempRegion.transform.parent = transform;
        regionList.Add(tempRegion.gameObject);
        mSpawnedRegions.Add(tempRegion);
    }

    /// <summary>
    /// Before the scene is reloaded: hands the spawned regions back to the pool and clears the lists.
    /// </summary>
    public void Func_加载场景之前调用()
    {
        foreach (var tempRegion in mSpawnedRegions)
        {
            if (tempRegion != null)
            {
                tempRegion.Despawn();
            }
        }

        regionList.Clear();
        mSpecialTrackPath.Clear();
        mSpawnedRegions.Clear();
    }
}
