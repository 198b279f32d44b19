using UnityEngine;

/// <summary>
/// PlayerController's root: a snake root that also knows the tree environment, which stops when the run fails.
/// </summary>
public class SnakePlayerParent : SnakeParent
{
    public GameSceneBgTreeEnvironment mTreeCamera;
}
