using UnityEngine;

/// <summary>
/// One piece of the map: its first and last track groups, where it starts, and how far the next one starts.
/// </summary>
public class MapRegion : MonoBehaviour
{
    public MapGroup startGroup;
    public MapGroup endGroup;
    /// <summary>The region's world start; its groups' startPos/endPos are offset by it.</summary>
    public Vector3 start;
    /// <summary>From start to where the next region starts.</summary>
    public Vector3 mLength;
}
