using UnityEngine;

/// <summary>
/// The snake camera's colour adjustment; the run's end fades the saturation to 0 (the renderer that reads it is
/// not rebuilt).
/// </summary>
public class ColorAdjustEffect : MonoBehaviour
{
    public float saturation = 1;
}
