// Stand-in for the Unity Resources prefabs that GamePool loads by path: effects, map elements, the UI coin and the
// background trees, built in code with the components the scripts look up. Art is a blank placeholder.
using UnityEngine;

public static partial class GameScenes
{
    /// <summary>
    /// Registers the effect, element, UI coin and tree prefabs.
    /// </summary>
    private static void RegisterPrefabs()
    {
        foreach (var tempPath in new[] { "Fx/FX_Explosion", "psflash", "M_3D_PickItem_02", "M_2D_Recovery_01",
                     "Ps/trail_effect", "2D_Charge_01", "SpikyBlastGreen" })
        {
            Resources.RegisterPrefab(tempPath, aRoot => BuildEffect(aRoot));
        }

        Resources.RegisterPrefab("MapElements/GreenBaterry", aRoot => BuildElement<Map_el_Baterry>(aRoot, "tag_绿色油箱"));
        Resources.RegisterPrefab("MapElements/RedBaterry", aRoot => BuildElement<Map_el_Baterry>(aRoot, "tag_红色油箱"));
        Resources.RegisterPrefab("MapElements/Food", aRoot => BuildElement<Map_el_Food>(aRoot, "tag_食物"));
        Resources.RegisterPrefab("MapElements/Map_el_MoveObstacleTrigger", aRoot => BuildElement<Map_el_MoveObstacleTrigger>(aRoot, "tag_动态障碍触发器"));
        Resources.RegisterPrefab("MapElements/Map_el_DropObstacleTrigger", aRoot => BuildElement<Map_el_DropObstacleTrigger>(aRoot, "tag_掉落障碍触发器"));
        Resources.RegisterPrefab("MapElements/Map_el_MoveObstacle", aRoot =>
        {
            BuildElement<Map_el_MoveObstacle>(aRoot, "tag_动态障碍");
            Paint(aRoot, new Color(0.9f, 0.5f, 0.1f));
        });
        Resources.RegisterPrefab("MapElements/Map_el_StaticObstacleCube", aRoot =>
        {
            BuildElement<Map_el_StaticObstacleCube>(aRoot, "tag_可消除的的障碍");
            Paint(aRoot, new Color(0.2f, 0.4f, 0.8f));
        });
        Resources.RegisterPrefab("UIGold", aRoot => aRoot.AddComponent<wUIGold>());
        for (int i = 1; i <= 19; i++)
        {
            Resources.RegisterPrefab("Tree/Tree" + i, aRoot => aRoot.AddComponent<BGTree>());
        }

        for (int i = 1; i <= 2; i++)
        {
            Resources.RegisterPrefab("Tree/grass" + i, aRoot => aRoot.AddComponent<BGTree>());
        }
    }

    /// <summary>
    /// An effect: a one-second particle system and its renderer.
    /// </summary>
    private static void BuildEffect(GameObject aRoot)
    {
        var tempMain = aRoot.AddComponent<ParticleSystem>().main;
        tempMain.duration = 1;
        tempMain.loop = false;
        aRoot.AddComponent<MeshRenderer>().sharedMaterial = new Material();
    }

    /// <summary>
    /// A map element: a tagged trigger box with its component.
    /// </summary>
    private static T BuildElement<T>(GameObject aRoot, string aTag) where T : Component
    {
        aRoot.tag = aTag;
        aRoot.AddComponent<BoxCollider>().isTrigger = true;
        return aRoot.AddComponent<T>();
    }
}
