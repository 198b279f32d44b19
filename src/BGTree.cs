using UnityEngine;

/// <summary>
/// A background tree or grass tuft.
/// </summary>
public class BGTree : MonoBehaviour
{
}
