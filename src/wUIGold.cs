using DG.Tweening;
using UnityEngine;

/// <summary>
/// The UI coin: each time it is spawned it flies up and then despawns itself.
/// </summary>
public class wUIGold : MonoBehaviour
{
    private void OnEnable()
    {
        transform.DOMove(transform.position + Vector3.up * 3, 0.5f).OnComplete(() => this.Despawn());
    }
}
