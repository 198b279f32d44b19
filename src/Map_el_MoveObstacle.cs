using UnityEngine;

/// <summary>
/// An obstacle that its trigger sets moving.
/// </summary>
public class Map_el_MoveObstacle : MonoBehaviour
{
    /// <summary>
    /// The explosion, in its own colour, where it is.
    /// </summary>
    public void PlayPs()
    {
        this.Spawn_碎块粒子(GetComponent<Renderer>().material.color).transform.position = transform.position;
    }
}
