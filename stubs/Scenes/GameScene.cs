// Stand-in for the Unity game scenes "main", "Game 1" and "Player", built in code with the fewest objects that the
// scripts look up. The private [SerializeField] fields are set by reflection, as Unity's serializer would.
using System;
using System.Reflection;
using RENLAVO;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    /// <summary>
    /// Registers the three game scenes.
    /// </summary>
    private static void RegisterGameScenes()
    {
        UnityEngine.SceneManagement.SceneManager.RegisterSceneBuilder("main", () => BuildGameScene(BuildRegion1, false));
        UnityEngine.SceneManagement.SceneManager.RegisterSceneBuilder("Game 1", () => BuildGameScene(BuildGuideRegion, false));
        UnityEngine.SceneManagement.SceneManager.RegisterSceneBuilder("Player", () => BuildGameScene(BuildRegion1, true));
    }

    /// <summary>
    /// The track with its first two regions, the game UI, the tree environment, the coin pool, and either the snake
    /// or, for "Player", PlayerController's runner.
    /// </summary>
    private static void BuildGameScene(Func<GameObject, MapRegion> aFirstRegion, bool aIsPlayer)
    {
        var tempTrack = new GameObject("Track");
        var tempMap = tempTrack.AddComponent<MapController>();
        tempMap.mRegionNames.AddRange(sRegionNames);
        var tempFirst = Region(tempTrack, "Region1", aFirstRegion, Vector3.zero);
        var tempSecond = Region(tempTrack, "Region2", BuildRegion2, tempFirst.start + tempFirst.mLength);
        tempFirst.endGroup.forward = tempSecond.startGroup;
        tempMap.regionList.Add(tempFirst.gameObject);
        tempMap.regionList.Add(tempSecond.gameObject);

        var tempAIObject = new GameObject("GameSceneAI");
        var tempAI = tempAIObject.AddComponent<GameSceneAI>();
        var tempUI = Child(tempAIObject, "UI", Vector3.zero);
        tempAI.mUIParent = tempUI;
        tempAI.mFingerGuide = Child(tempUI, "FingerGuide", Vector3.zero);
        tempAI.mFingerGuide.SetActive(false);
        tempAI.mOilTipe = Child(tempUI, "OilTipe", Vector3.zero);
        tempAI.mOilTipe.SetActive(false);
        tempAI.mOilDrumFrontGround = Child(tempUI, "OilDrumFrontGround", Vector3.zero).AddComponent<Image>();
        string[] tempInputNames = { "SwipeUp", "LeftTilt", "RightTilt", "SwipeLeft", "SwipeRight" };
        tempAI.mGameSceneTestGameObject = new GameObject[tempInputNames.Length];
        for (int i = 0; i < tempInputNames.Length; i++)
        {
            tempAI.mGameSceneTestGameObject[i] = Child(tempUI, tempInputNames[i], Vector3.zero);
            tempAI.mGameSceneTestGameObject[i].AddComponent<Image>();
        }

        var tempTrees = new GameObject("GameSceneBgTreeEnvironment");
        var tempEnvironment = tempTrees.AddComponent<GameSceneBgTreeEnvironment>();
        tempEnvironment.mCamera = Child(tempTrees, "Camera", new Vector3(0, 3, -6)).transform;
        new GameObject("MapPoolManager").AddComponent<MapPoolManager>();

        var tempStart = tempFirst.startGroup.pointArr[aIsPlayer ? 0 : 4].position;
        if (aIsPlayer)
        {
            BuildPlayer(tempTrack, tempAIObject, tempEnvironment, tempStart);
        }
        else
        {
            tempAI.mSnake = BuildSnake(tempTrack, tempAIObject, tempStart);
        }
    }

    /// <summary>
    /// The snake: root (SnakeParent) / mover (SnakeFollow, child "Camera") / head (SnakeController, collider,
    /// rigidbody, child "SnakeBodyCount"); the camera parent with the snake camera; the throwing holder with the
    /// throwing object; the section tip.
    /// </summary>
    private static SnakeController BuildSnake(GameObject aTrack, GameObject aGameSceneAI, Vector3 aStart)
    {
        var tempRoot = new GameObject("Snake");
        var tempParent = tempRoot.AddComponent<SnakeParent>();
        var tempMover = Child(tempRoot, "SnakeMover", aStart);
        tempMover.AddComponent<SnakeFollow>();
        Child(tempMover, "Camera", aStart + new Vector3(0, 3, -6));
        var tempHead = Child(tempMover, "SnakeHead", aStart);
        var tempSnake = tempHead.AddComponent<SnakeController>();
        tempSnake.mMoveSpeed = 7;
        tempHead.AddComponent<SphereCollider>().radius = 0.5f;
        tempHead.AddComponent<Rigidbody>().useGravity = false;
        Child(tempHead, "SnakeBodyCount", aStart + Vector3.up).AddComponent<TextMesh>();
        var tempTip = Child(tempRoot, "GameSceneDuanTipe", aStart + Vector3.up * 2);
        Paint(tempTip, Color.white);
        tempTip.SetActive(false);
        SetSerialized(tempSnake, "mGameSceneDuanTipe", tempTip);
        tempParent.mSnakeList.Add(tempHead);

        var tempCameraParent = new GameObject("CameraParent");
        tempCameraParent.transform.position = aStart;
        Rig(tempParent, aTrack, aGameSceneAI, tempCameraParent, aStart);
        return tempSnake;
    }

    /// <summary>
    /// PlayerController's runner: root (SnakePlayerParent, DDTouchSingle) / mover / lane offset / player
    /// (PlayerController, Animator, collider, rigidbody); the mover is its camera parent.
    /// </summary>
    private static void BuildPlayer(GameObject aTrack, GameObject aGameSceneAI, GameSceneBgTreeEnvironment aTrees, Vector3 aStart)
    {
        var tempRoot = new GameObject("PlayerRoot");
        var tempParent = tempRoot.AddComponent<SnakePlayerParent>();
        tempRoot.AddComponent<DDTouchSingle>();
        var tempMover = Child(tempRoot, "PlayerMover", aStart);
        var tempLane = Child(tempMover, "LaneOffset", aStart);
        var tempPlayer = Child(tempLane, "Player", aStart);
        var tempController = tempPlayer.AddComponent<PlayerController>();
        tempController.mIsMove = true;
        // The path target moves on one point (1 apart) a step: a step every 7 frames (0.14 s), at 7 units/s, keeps it
        // a point ahead of the runner.
        tempController.mChangeSpecialTrackPathmIndexIntervalTime = 0.13f;
        tempPlayer.AddComponent<Animator>();
        tempPlayer.AddComponent<BoxCollider>();
        tempPlayer.AddComponent<Rigidbody>().useGravity = false;
        SetSerialized(tempController, "mSnakeBodyCount", Child(tempPlayer, "SnakeBodyCount", aStart + Vector3.up).AddComponent<TextMesh>());
        SetSerialized(tempController, "mCamera", Child(tempMover, "Camera", aStart + new Vector3(0, 3, -6)));

        Rig(tempParent, aTrack, aGameSceneAI, tempMover, aStart);
        tempParent.mTreeCamera = aTrees;
    }

    /// <summary>
    /// What both roots hand on: the track, the game UI, the camera parent with the snake camera, and the throwing
    /// holder (inactive) with the throwing object.
    /// </summary>
    private static void Rig(SnakeParent aParent, GameObject aTrack, GameObject aGameSceneAI, GameObject aCameraParent, Vector3 aStart)
    {
        var tempCamera = Child(aCameraParent, "SnakeCamera", aStart + new Vector3(0, 3, -6));
        tempCamera.transform.localEulerAngles = new Vector3(20, 0, 0);
        tempCamera.AddComponent<ColorAdjustEffect>();
        var tempHolder = Child(aParent.gameObject, "ThrowingHolder", aStart);
        var tempThrowing = Child(tempHolder, "ThrowingObject", aStart);
        tempThrowing.AddComponent<LineCtrl>();
        tempHolder.SetActive(false);

        aParent.mTrackParent = aTrack;
        aParent.mSnakeCamera = tempCamera;
        aParent.mCamerParent = aCameraParent;
        aParent.mThrowingObjects = tempThrowing;
        aParent.mGameSceneAI = aGameSceneAI;
    }

    /// <summary>
    /// A region built by aBuild under the track, placed at aStart.
    /// </summary>
    private static MapRegion Region(GameObject aTrack, string aName, Func<GameObject, MapRegion> aBuild, Vector3 aStart)
    {
        var tempObject = new GameObject(aName);
        var tempRegion = aBuild(tempObject);
        tempObject.transform.position = aStart;
        tempObject.transform.parent = aTrack.transform;
        tempRegion.start = aStart;
        return tempRegion;
    }

    /// <summary>
    /// Sets a private [SerializeField] field, as the scene file would.
    /// </summary>
    private static void SetSerialized(object aTarget, string aField, object aValue)
    {
        aTarget.GetType().GetField(aField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(aTarget, aValue);
    }
}
