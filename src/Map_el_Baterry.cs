using UnityEngine;

/// <summary>
/// An oil drum: green (tag_绿色油箱) or red.
/// </summary>
public class Map_el_Baterry : MonoBehaviour
{
    /// <summary>
    /// The effect of its colour where it is.
    /// </summary>
    public void PlayPS()
    {
        var tempPs = gameObject.tag == "tag_绿色油箱" ? this.Spawn_吃到绿色电池() : this.Spawn_吃到红色电池();
        tempPs.transform.position = transform.position;
    }
}
