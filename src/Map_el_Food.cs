using UnityEngine;

/// <summary>
/// Food: a new body segment.
/// </summary>
public class Map_el_Food : MonoBehaviour
{
    /// <summary>
    /// The green sparks where it is.
    /// </summary>
    public void PlayPS()
    {
        this.Spawn_绿色花火粒子().transform.position = transform.position;
    }
}
