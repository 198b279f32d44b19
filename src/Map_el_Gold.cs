using UnityEngine;

/// <summary>
/// A coin on the track.
/// </summary>
public class Map_el_Gold : MonoBehaviour
{
    /// <summary>
    /// The coin's flash where it is, and a UI coin.
    /// </summary>
    public void Move()
    {
        this.Spawn_金币闪烁().transform.position = transform.position;
        this.SpawnUIGold_ui金币();
    }
}
