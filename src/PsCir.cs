using UnityEngine;

/// <summary>
/// The jump ring's effect.
/// </summary>
public class PsCir : MonoBehaviour
{
    /// <summary>
    /// Plays its own particle system.
    /// </summary>
    public void PlayPs()
    {
        GetComponent<ParticleSystem>().Play();
    }
}
