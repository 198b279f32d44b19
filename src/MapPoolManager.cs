using UnityEngine;

/// <summary>
/// Takes the eaten coins back to the pool.
/// </summary>
public class MapPoolManager : MonoBehaviour
{
    public static MapPoolManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Hands the eaten coin back to the pool.
    /// </summary>
    public void mDespawnGold(Map_el_Gold aGold)
    {
        aGold.Despawn();
    }
}
