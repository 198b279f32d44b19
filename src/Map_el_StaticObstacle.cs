using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A breakable obstacle: its stacked cubes and the box above them for the extreme jump.
/// </summary>
public class Map_el_StaticObstacle : MonoBehaviour
{
    public List<Map_el_StaticObstacleCube> cubeList = new List<Map_el_StaticObstacleCube>();
    public BoxCollider box_极限跳跃;
}
