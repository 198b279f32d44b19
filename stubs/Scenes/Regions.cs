// Stand-in for the Unity scenes and Resources prefabs: the map regions ("MapRegions/..."), built in code with the
// fewest objects that the scripts look up. Every region runs along +Z; lanes are x = -1.3, 0 and 1.3 around a group.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScenes
{
    /// <summary>
    /// The layer of the track points, which LineCtrl's jump arc looks for.
    /// </summary>
    public const int TRACK_POINT_LAYER = MapGroup.TRACK_POINT_LAYER;

    /// <summary>
    /// The names ExtandMap picks from.
    /// </summary>
    public static readonly List<string> sRegionNames = new List<string> { "Region1", "Region2" };

    /// <summary>
    /// Registers the region prefabs.
    /// </summary>
    private static void RegisterRegions()
    {
        Resources.RegisterPrefab("MapRegions/Region1", aRoot => BuildRegion1(aRoot));
        Resources.RegisterPrefab("MapRegions/Region2", aRoot => BuildRegion2(aRoot));
        Resources.RegisterPrefab("MapRegions/GuideRegion", aRoot => BuildGuideRegion(aRoot));
    }

    /// <summary>
    /// The main region, 80 long: the main group (special, z 0 to 79) with every pick-up and obstacle along it, a left
    /// group (special, x -5, z 20 to 59, a dead end) and a right group (common, x 5, z 20 to 39) whose forward
    /// group (common, z 40 to 49) is a dead end.
    /// </summary>
    public static MapRegion BuildRegion1(GameObject aRoot)
    {
        var tempRegion = aRoot.AddComponent<MapRegion>();
        var tempMain = BuildGroup(aRoot, "MainGroup", TrackType.Special, new Vector3(0, 0, 0), 80, Vector3.zero);
        var tempLeft = BuildGroup(aRoot, "LeftGroup", TrackType.Special, new Vector3(-5, 0, 20), 40, Vector3.zero);
        var tempRight = BuildGroup(aRoot, "RightGroup", TrackType.Common, new Vector3(5, 0, 20), 20, Vector3.zero);
        var tempRightEnd = BuildGroup(aRoot, "RightEndGroup", TrackType.Common, new Vector3(5, 0, 40), 10, Vector3.zero);
        tempMain.leftList.Add(tempLeft);
        tempMain.rightList.Add(tempRight);
        tempLeft.rightList.Add(tempMain);
        tempRight.leftList.Add(tempMain);
        tempRight.forward = tempRightEnd;

        Item(aRoot, "Gold", "tag_金币", new Vector3(0, 0, 10)).AddComponent<Map_el_Gold>();
        Item(aRoot, "GreenBaterry", "tag_绿色油箱", new Vector3(0, 0, 14)).AddComponent<Map_el_Baterry>();
        Item(aRoot, "RedBaterry", "tag_红色油箱", new Vector3(0, 0, 18)).AddComponent<Map_el_Baterry>();
        Item(aRoot, "Food", "tag_食物", new Vector3(0, 0, 22)).AddComponent<Map_el_Food>();
        Item(aRoot, "SpeedBuff", "tag_加速buff", new Vector3(0, 0, 26));
        var tempRing = Item(aRoot, "JumpRing", "tag_跳跃的圈的特效", new Vector3(0, 0, 30));
        tempRing.AddComponent<ParticleSystem>();
        tempRing.AddComponent<PsCir>();

        BuildStaticObstacle(aRoot, new Vector3(1.3f, 0, 34), 3);
        Box(aRoot, "Wall", "tag_不可消除的的障碍", new Vector3(-1.3f, 0, 38), Vector3.one).AddComponent<MeshRenderer>();

        var tempMover = Box(aRoot, "MoveObstacle", "tag_动态障碍", new Vector3(2.6f, 0, 48), Vector3.one);
        Paint(tempMover, new Color(0.9f, 0.5f, 0.1f));
        var tempMoveTrigger = Box(aRoot, "MoveObstacleTrigger", "tag_动态障碍触发器", new Vector3(0, 0, 42), new Vector3(4, 1, 0.5f))
            .AddComponent<Map_el_MoveObstacleTrigger>();
        tempMoveTrigger.mMoveObstacle = tempMover.AddComponent<Map_el_MoveObstacle>();
        tempMoveTrigger.mEndPoint = Child(aRoot, "MoveObstacleEnd", new Vector3(0, 0, 48)).transform;

        var tempDropTrigger = Box(aRoot, "DropObstacleTrigger", "tag_掉落障碍触发器", new Vector3(0, 0, 52), new Vector3(4, 1, 0.5f))
            .AddComponent<Map_el_DropObstacleTrigger>();
        tempDropTrigger.mDropObstacle = Box(aRoot, "DropObstacle", "tag_不可消除的的障碍", new Vector3(-1.3f, 10, 58), Vector3.one);
        tempDropTrigger.mDropPoint = Child(aRoot, "DropObstacleEnd", new Vector3(-1.3f, 0, 58)).transform;

        Box(aRoot, "TurnRight", "tag_转右", new Vector3(0, 0, 62), new Vector3(4, 1, 0.5f));
        Box(aRoot, "TurnDone", "tag_转弯完成", new Vector3(0, 0, 68), new Vector3(4, 1, 0.5f));

        tempRegion.startGroup = tempMain;
        tempRegion.endGroup = tempMain;
        tempRegion.mLength = new Vector3(0, 0, 80);
        return tempRegion;
    }

    /// <summary>
    /// A region with a steep slope: a flat group (z 0 to 9), a slope group pitched 55° up (it needs the special
    /// treatment) and a flat group on top, each the forward of the one before.
    /// </summary>
    public static MapRegion BuildRegion2(GameObject aRoot)
    {
        var tempRegion = aRoot.AddComponent<MapRegion>();
        var tempFlat = BuildGroup(aRoot, "FlatGroup", TrackType.Special, Vector3.zero, 10, Vector3.zero);
        var tempSlope = BuildGroup(aRoot, "SlopeGroup", TrackType.Special, new Vector3(0, 0, 10), 8, new Vector3(-55, 0, 0));
        var tempTop = BuildGroup(aRoot, "TopGroup", TrackType.Special, tempSlope.endPos + Vector3.forward, 20, Vector3.zero);
        tempSlope.mIsNeedSpecialTreatment = true;
        tempFlat.forward = tempSlope;
        tempSlope.forward = tempTop;

        tempRegion.startGroup = tempFlat;
        tempRegion.endGroup = tempTop;
        tempRegion.mLength = tempTop.endPos + Vector3.forward;
        return tempRegion;
    }

    /// <summary>
    /// The first-play guide: on the main group a swipe-up tag, then a swipe-left tag; the left group (x -5, z 14 to
    /// 59) holds the left-lean tag in its left lane, the right-lean tag in its right lane and the swipe-right tag;
    /// back on the main group the guide-complete tag.
    /// </summary>
    public static MapRegion BuildGuideRegion(GameObject aRoot)
    {
        var tempRegion = aRoot.AddComponent<MapRegion>();
        var tempMain = BuildGroup(aRoot, "MainGroup", TrackType.Special, Vector3.zero, 80, Vector3.zero);
        var tempLeft = BuildGroup(aRoot, "LeftGroup", TrackType.Special, new Vector3(-5, 0, 14), 46, Vector3.zero);
        tempMain.leftList.Add(tempLeft);
        tempLeft.rightList.Add(tempMain);

        Box(aRoot, "GuideUp", "tag_向上划", new Vector3(0, 0, 10), new Vector3(4, 1, 0.5f));
        Box(aRoot, "GuideLeft", "tag_向左划", new Vector3(0, 0, 22), new Vector3(4, 1, 0.5f));
        Box(aRoot, "GuideLeftTilt", "tag_左倾完成", new Vector3(-6.3f, 0, 34), new Vector3(1, 1, 0.5f));
        Box(aRoot, "GuideRightTilt", "tag_右倾完成", new Vector3(-3.7f, 0, 40), new Vector3(1, 1, 0.5f));
        Box(aRoot, "GuideRight", "tag_向右划", new Vector3(-5, 0, 46), new Vector3(4, 1, 0.5f));
        Box(aRoot, "GuideDone", "tag_指引完成", new Vector3(0, 0, 62), new Vector3(4, 1, 0.5f));

        tempRegion.startGroup = tempMain;
        tempRegion.endGroup = tempMain;
        tempRegion.mLength = new Vector3(0, 0, 80);
        return tempRegion;
    }

    /// <summary>
    /// One group: aCount points 1 apart from aStart in the direction aEuler gives, each under a holder turned that
    /// way (group / Points / holder / point); the joint trigger at its start and the death trigger just past its end.
    /// </summary>
    private static MapGroup BuildGroup(GameObject aRegion, string aName, TrackType aType, Vector3 aStart, int aCount, Vector3 aEuler)
    {
        var tempGroup = Child(aRegion, aName, Vector3.zero).AddComponent<MapGroup>();
        tempGroup.mTrackType = aType;
        var tempRotation = Quaternion.Euler(aEuler);
        var tempDirection = tempRotation * Vector3.forward;
        var tempPoints = Child(tempGroup.gameObject, "Points", Vector3.zero);
        tempGroup.pointArr = new Transform[aCount];
        for (int i = 0; i < aCount; i++)
        {
            var tempHolder = Child(tempPoints, "Holder" + i, aStart + tempDirection * i);
            tempHolder.transform.rotation = tempRotation;
            var tempPoint = Child(tempHolder, "Point", aStart + tempDirection * i);
            tempPoint.layer = TRACK_POINT_LAYER;
            // A flat tile, so that a jump arc coming down anywhere on the track crosses one.
            var tempCollider = tempPoint.AddComponent<BoxCollider>();
            tempCollider.isTrigger = true;
            tempCollider.size = new Vector3(1, 0.02f, 1);
            tempGroup.pointArr[i] = tempPoint.transform;
        }

        tempGroup.startPos = aStart;
        tempGroup.endPos = aStart + tempDirection * (aCount - 1);
        var tempTriggers = Child(tempGroup.gameObject, "Triggers", Vector3.zero);
        tempGroup.mStartTrigger = Box(tempTriggers, "StartTrigger", "tag_轨道紧密衔接的标签", aStart, new Vector3(4, 1, 1.6f));
        tempGroup.mEndTrigger = Box(tempTriggers, "EndTrigger", "tag_死亡标签", tempGroup.endPos + tempDirection * 0.95f, new Vector3(4, 1, 0.1f));
        return tempGroup;
    }

    /// <summary>
    /// A breakable obstacle: aCount cubes stacked in one lane, each a trigger that knows its obstacle.
    /// </summary>
    private static Map_el_StaticObstacle BuildStaticObstacle(GameObject aRegion, Vector3 aPosition, int aCount)
    {
        var tempObstacle = Child(aRegion, "StaticObstacle", aPosition).AddComponent<Map_el_StaticObstacle>();
        for (int i = 0; i < aCount; i++)
        {
            var tempCube = Box(tempObstacle.gameObject, "Cube" + i, "tag_可消除的的障碍", aPosition + Vector3.up * i, Vector3.one);
            Paint(tempCube, new Color(0.2f + 0.3f * i, 0.4f, 0.8f));
            var tempCubeItem = tempCube.AddComponent<Map_el_StaticObstacleCube>();
            tempCubeItem.ms = tempObstacle;
            tempObstacle.cubeList.Add(tempCubeItem);
        }

        var tempJumpBox = Child(tempObstacle.gameObject, "JumpBox", aPosition + Vector3.up * aCount).AddComponent<BoxCollider>();
        tempJumpBox.isTrigger = true;
        tempObstacle.box_极限跳跃 = tempJumpBox;
        return tempObstacle;
    }

    /// <summary>
    /// A pick-up: a tagged trigger sphere at a world position under aParent.
    /// </summary>
    private static GameObject Item(GameObject aParent, string aName, string aTag, Vector3 aPosition)
    {
        var tempItem = Child(aParent, aName, aPosition);
        tempItem.tag = aTag;
        tempItem.AddComponent<SphereCollider>().isTrigger = true;
        return tempItem;
    }

    /// <summary>
    /// A tagged trigger box of aSize at a world position under aParent.
    /// </summary>
    private static GameObject Box(GameObject aParent, string aName, string aTag, Vector3 aPosition, Vector3 aSize)
    {
        var tempBox = Child(aParent, aName, aPosition);
        tempBox.tag = aTag;
        var tempCollider = tempBox.AddComponent<BoxCollider>();
        tempCollider.isTrigger = true;
        tempCollider.size = aSize;
        return tempBox;
    }

    /// <summary>
    /// A blank renderer of one colour.
    /// </summary>
    private static void Paint(GameObject aObject, Color aColor)
    {
        aObject.AddComponent<MeshRenderer>().sharedMaterial = new Material { color = aColor };
    }

    /// <summary>
    /// A new object under aParent at a world position.
    /// </summary>
    private static GameObject Child(GameObject aParent, string aName, Vector3 aPosition)
    {
        var tempChild = new GameObject(aName);
        tempChild.transform.parent = aParent.transform;
        tempChild.transform.position = aPosition;
        return tempChild;
    }
}
