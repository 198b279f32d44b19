/*
 * Drives a runner along a track built from map groups. While the game is in play and movement is
 * on, each frame moves a mover transform forward, turns it toward the next point of a path list at
 * a fixed interval, and shifts a lane holder between three sideways offsets from held arrow keys.
 * The transform chain matters: this object plays the animations, its parent holds the lane offset
 * and jump arc, its grandparent is the mover, and the great-grandparent carries SnakePlayerParent
 * with the map, throwing objects and camera. Joint triggers and side jumps change the reference
 * track, and they keep the local path list and MapController's list in step by adding or cutting
 * the same points. A side jump uses the throwing objects' line to find a landing point; if there
 * is none, the game ends.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLAVO;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Forward speed in units per second. Awake overwrites it from GamePref, so an inspector value
    /// is replaced.
    /// </summary>
    public float mMoveSpeed;
    /// <summary>
    /// Update does nothing unless this is true and the game state is PlayGame. A side jump clears
    /// it, and only a landing on a path point sets it again.
    /// </summary>
    public bool mIsMove;
    /// <summary>
    /// The MapGroup object that counts as the current track. Its end trigger, forward neighbour and
    /// left/right lists drive jumps and trigger handling.
    /// </summary>
    GameObject mTrack;
    GameObject mSnakeCamera;
    [SerializeField]
    GameObject mCamera;
    /// <summary>
    /// Ordered path points the mover steers toward. Points are added per track without duplicates
    /// and cut after backward landings, and MapController gets the same changes.
    /// </summary>
    List<Transform> mSpecialTrackPath = new List<Transform>();
    int mSpecialTrackPathCount;
    bool mIsSnakePlayAnimation;
    [SerializeField]
    TextMesh mSnakeBodyCount;
    /// <summary>
    /// Index into mSpecialTrackPath of the point being steered at. It starts at 1 and is set back
    /// to 1 on death.
    /// </summary>
    int mChangeSpecialTrackPathmIndex = 1;
    /// <summary>
    /// Seconds between advances of the path index; each look-at turn lasts twice this long.
    /// </summary>
    public float mChangeSpecialTrackPathmIndexIntervalTime = 0.2f;
    float mChangeSpecialTrackPathmIndexTImer;

    bool mIsSetReferenceTrack;
    /// <summary>
    /// Gates every jump. It is cleared at take-off and restored 1 s after an up jump, or after a
    /// side jump lands on the path.
    /// </summary>
    bool mIsCanJump = true;
    bool mIsTriggerStartbox;
    /// <summary>
    /// While false the path index stops advancing, so the mover keeps its heading during a side
    /// jump.
    /// </summary>
    bool mIsTimeSpecialTrackPathmIndex = true;
    void Awake()
    {
        mMoveSpeed = GamePref.sInstance.mSnakeMoveSpeed;

        // The DDTouchSingle sits three levels up, on the same root that carries SnakePlayerParent,
        // and OnTouch is registered there.
        DDTouchSingle tempTouch = transform.parent.parent.parent.transform.GetComponent<DDTouchSingle>();
        tempTouch.AddCallback(OnTouch);
    }

    void Start()
    {
        // The first reference track is the start group of region 0 of the map.
        SetReferenceTrack(transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetTrackParent().GetComponent<MapController>().regionList[0].GetComponent<MapRegion>().startGroup.gameObject);
        // Only special tracks add path points. They go both to MapController and to the local list
        // so the two stay in step.
        if (mTrack.GetComponent<MapGroup>().GetTrackType() == TrackType.Special)
        {
            transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
            AddSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
        }
        mSnakeCamera = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetSnakeCamera();
        ShowSnakeBody();
    }

    void Update()
    {
        if (GamePref.sInstance.mGameState == GamePref.GameState.PlayGame && mIsMove)
        {
            // With the default 0.2 s interval, the index goes up by one about every 0.2 s of play.
            if (mIsTimeSpecialTrackPathmIndex)
            {
                mChangeSpecialTrackPathmIndexTImer += Time.deltaTime;
                if (mChangeSpecialTrackPathmIndexTImer > mChangeSpecialTrackPathmIndexIntervalTime)
                {
                    mChangeSpecialTrackPathmIndex++;
                    // Clamping keeps the index on the last known point at the end of the path; for
                    // example, a Count of 12 holds it at 11.
                    if (mChangeSpecialTrackPathmIndex > mSpecialTrackPath.Count - 1)
                    {
                        mChangeSpecialTrackPathmIndex = mSpecialTrackPath.Count - 1;
                    }
                    mChangeSpecialTrackPathmIndexTImer = 0;
                    // The turn lasts twice the interval, so each new look-at starts while the
                    // previous one is about halfway through.
                    transform.parent.parent.transform.DOLookAt(mSpecialTrackPath[mChangeSpecialTrackPathmIndex].transform.position, mChangeSpecialTrackPathmIndexIntervalTime * 2, AxisConstraint.None, null);
                }
            }

            // The branches exclude each other. A held left or right arrow wins over an up, J or L
            // press in the same frame, and re-centring runs only when no branch matches.
            if (IsLeft())
            {
                // The exact compare works because a finished DOTween move ends on its target
                // value, and the snap also forces local y and z to zero. Until the compare
                // matches, a new 0.2 s tween starts on every frame the key is held.
                if (transform.parent.transform.localPosition.x == -1.3f)
                {
                    transform.parent.transform.localPosition = new Vector3(-1.3f, 0, 0);
                }
                else
                {
                    transform.parent.transform.DOLocalMoveX(-1.3f, 0.2f);
                }
            }
            else if (IsRight())
            {
                if (transform.parent.transform.localPosition.x == 1.3f)
                {
                    transform.parent.transform.localPosition = new Vector3(1.3f, 0, 0);
                }
                else
                {
                    transform.parent.transform.DOLocalMoveX(1.3f, 0.2f);
                }
            }
            else if (IsUp())
            {
                // The up jump only plays an animation; lane and path stay as they are, and a
                // delayed call re-arms jumping after 1 s.
                if (mIsCanJump)
                {
                    GetComponent<Animator>().SetTrigger("IsJump");
                    mIsCanJump = false;
                    this.DelayCall(1f, () =>
                    {
                        mIsCanJump = true;
                    });
                }
            }
            else if (IsLeftJump())
            {
                if (mIsCanJump)
                {
                    // Take-off freezes movement and path advancing and clears the joint flag, so
                    // the landing code can tell whether a joint trigger was crossed in mid-air.
                    mIsCanJump = false;
                    mIsMove = false;
                    mIsTimeSpecialTrackPathmIndex = false;
                    mIsTriggerStartbox = false;
                    // Kept so the landing can tell whether the jump went backward along the path
                    // list.
                    int tempBeginJumpPathIndex = mChangeSpecialTrackPathmIndex;
                    // The current track's end trigger stays off during the jump; the landing or
                    // death code turns an end trigger back on.
                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(false);
                    Vector3 tempPos = transform.parent.parent.transform.position;
                    // The throwing objects' parent takes the mover's rotation and position, so the
                    // ±5 local offset set later points to the mover's left or right.
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.rotation = transform.parent.parent.transform.rotation;
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(true);
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.transform.position = transform.parent.parent.transform.position;

                    // A listed neighbour on this side means the probe line is checked for a hit;
                    // no neighbour means a jump straight to death.
                    if (mTrack.GetComponent<MapGroup>().leftList.Count > 0)
                    {
                        LeftRightJumpHaveTrack(true, tempPos, tempBeginJumpPathIndex);
                    }
                    else
                    {
                        LeftRightJumpNoHaveTrack(true);
                    }
                }
            }
            else if (IsRightJump())
            {
                // Same sequence as the J jump, mirrored for the right side with rightList.
                if (mIsCanJump)
                {
                    mIsCanJump = false;
                    mIsMove = false;
                    mIsTimeSpecialTrackPathmIndex = false;
                    mIsTriggerStartbox = false;
                    int tempBeginJumpPathIndex = mChangeSpecialTrackPathmIndex;
                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(false);
                    Vector3 tempPos = transform.parent.parent.transform.position;
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.rotation = transform.parent.parent.transform.rotation;
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(true);
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.transform.position = transform.parent.parent.transform.position;
                    if (mTrack.GetComponent<MapGroup>().rightList.Count > 0)
                    {
                        LeftRightJumpHaveTrack(false, tempPos, tempBeginJumpPathIndex);
                    }
                    else
                    {
                        LeftRightJumpNoHaveTrack(false);
                    }
                }
            }
            else
            {
                // With no steering key held, the lane holder returns to the centre lane at x 0 in
                // the same way.
                if (transform.parent.transform.localPosition.x == 0)
                {
                    transform.parent.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    transform.parent.transform.DOLocalMoveX(0, 0.2f);
                }
            }
            // Translate works in the mover's own space, so forward follows the heading set by the
            // look-at tweens. It still runs on the frame a jump starts.
            transform.parent.parent.transform.Translate(Vector3.forward * mMoveSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Registered in Awake; it ignores the touch and returns true.
    /// </summary>
    bool OnTouch(DDTouch touch)
    {
        return true;
    }

    /// <summary>
    /// The steering keys are polled while held. The jump keys below fire only on the frame they go
    /// down, so one press gives one jump.
    /// </summary>
    bool IsLeft()
    {
        return Input.GetKey(KeyCode.LeftArrow);
    }

    bool IsRight()
    {
        return Input.GetKey(KeyCode.RightArrow);
    }

    bool IsUp()
    {
        return Input.GetKeyDown(KeyCode.UpArrow);
    }

    bool IsLeftJump()
    {
        return Input.GetKeyDown(KeyCode.J);
    }

    bool IsRightJump()
    {
        return Input.GetKeyDown(KeyCode.L);
    }

    /// <summary>
    /// Replaces the current track reference. Start, joint triggers and side-jump landings call it.
    /// </summary>
    public void SetReferenceTrack(GameObject go)
    {
        mTrack = go;
        mIsSetReferenceTrack = true;
    }

    /// <summary>
    /// Appends points in order and skips any already listed, so crossing the same track twice adds
    /// nothing. For example, a list [a,b] with input [b,c] gives [a,b,c].
    /// </summary>
    void AddSpecialTrackPath(Transform[] addTransforms)
    {
        mSpecialTrackPathCount = mSpecialTrackPath.Count;
        if (addTransforms.Length > 0)
        {
            for (int i = 0; i < addTransforms.Length; i++)
            {
                if (!mSpecialTrackPath.Contains(addTransforms[i]))
                {
                    mSpecialTrackPath.Add(addTransforms[i]);
                }
            }
        }
    }

    /// <summary>
    /// Enables the TextMesh and shows the body count stored in GamePref.
    /// </summary>
    public void ShowSnakeBody()
    {
        mSnakeBodyCount.gameObject.SetActive(true);
        mSnakeBodyCount.text = GamePref.sInstance.mSnakeBodyCount.ToString();
    }

    private void OnTriggerEnter(Collider collider)
    {
        // Joint colliders sit two levels under their MapGroup, and that group's parent is its
        // region.
        if (collider.gameObject.tag == "tag_轨道紧密衔接的标签")
        {
            // This flag is set for every joint, whatever the track type. A side jump clears it at
            // take-off, and its landing code consumes it.
            mIsTriggerStartbox = true;
            TrackType tempTrackType = collider.gameObject.transform.parent.parent.GetComponent<MapGroup>().GetTrackType();
            GameObject tempRegionGo = collider.gameObject.transform.parent.parent.transform.parent.gameObject;
            MapGroup tempMg = collider.gameObject.transform.parent.parent.GetComponent<MapGroup>();
            // Hiding the joint collider makes each joint fire only once; the current track's end
            // trigger is hidden too.
            collider.gameObject.SetActive(false);
            mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(false);

            if (tempTrackType == TrackType.Special)
            {
                // Points are added only for a track that is not already current, and the local add
                // also skips duplicates.
                if (mTrack != tempMg.gameObject)
                {
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(tempMg.pointArr);
                    AddSpecialTrackPath(tempMg.pointArr);
                }

                // Entering a group in another region extends the map and calls SetMapKneck on the
                // root.
                if (mTrack.transform.parent.gameObject != tempRegionGo)
                {
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetTrackParent().GetComponent<MapController>().ExtandMap();
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().SetMapKneck();
                }

                SetReferenceTrack(tempMg.gameObject);
            }
            else
            {
            }
        }
    }

    public GameObject GetCamera()
    {
        return mCamera;
    }
    /// <summary>
    /// Picks a landing point about 5 units from the take-off position; a candidate counts when its
    /// distance is between 3 and 7. The hit transform is tried first, then the track's points from
    /// last to first, and the hit transform is the fallback. Example: distances 8, 6.5 and 2 give
    /// 3, 1.5 and 3, so only the 6.5 point passes. The 5 equals the sideways offset given to the
    /// throwing objects.
    /// </summary>
    public Transform GetTargetTransform(Vector3 tempPos, Transform[] transforms, Transform tempTransform)
    {
        Transform targetTeansform = null;
        if (Mathf.Abs(Vector3.Distance(tempPos, tempTransform.position) - 5) <= 2)
        {
            targetTeansform = tempTransform;
        }
        else
        {
            for (int i = transforms.Length - 1; i >= 0; i--)
            {
                if (Mathf.Abs(Vector3.Distance(tempPos, transforms[i].position) - 5) <= 2)
                {
                    targetTeansform = transforms[i];
                    break;
                }
            }
        }
        if (targetTeansform == null)
        {
            targetTeansform = tempTransform;
        }
        return targetTeansform;
    }

    /// <summary>
    /// Removes each given point if it is listed. AddSpecialTrackPath never adds duplicates, so one
    /// Remove per point clears it, and the order of the rest is kept.
    /// </summary>
    void CutSpecialTrackPath(Transform[] cutTransforms)
    {
        if (cutTransforms.Length > 0)
        {
            for (int i = 0; i < cutTransforms.Length; i++)
            {
                if (mSpecialTrackPath.Contains(cutTransforms[i]))
                {
                    mSpecialTrackPath.Remove(cutTransforms[i]);
                }
            }
        }
    }

    /// <summary>
    /// Handles a side jump when the current track lists a neighbour on that side. The throwing
    /// objects are shifted 5 units sideways, and their LineCtrl gives a point list and a hit
    /// object. A hit moves the mover onto a path point. No hit, or a point count of 999 or more,
    /// sends the lane holder along a jump arc and ends the game.
    /// </summary>
    void LeftRightJumpHaveTrack(bool aIsOnLeft, Vector3 aTempPos, int aBeginJumpPathIndex)
    {
        if (aIsOnLeft)
        {
            transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.localPosition = new Vector3(-5, 0, 0);
        }
        else
        {
            transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.localPosition = new Vector3(5, 0, 0);
        }
        int listCount = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;
        if (listCount < 999)
        {
            // The hit is read before the throwing objects are hidden and moved back to the centre.
            Transform tempTarGet = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetTriggerGameObject();
            transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
            transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);
            if (tempTarGet != null)
            {
                // The hit sits three levels under its MapGroup, and the group's parent is its
                // region.
                MapGroup tempMg = tempTarGet.transform.parent.transform.parent.transform.parent.GetComponent<MapGroup>();
                //检测是否光线射中该直轨道，是否需要生成新的分地图
                if (tempMg.transform.parent.gameObject != mTrack.transform.parent.gameObject)
                {
                    // For another region, the map is extended and the target track's points are
                    // added. For another track in the same region, only the points are added.
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetTrackParent().GetComponent<MapController>().ExtandMap();
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().SetMapKneck();
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(tempMg.pointArr);
                    AddSpecialTrackPath(tempMg.pointArr);
                }
                else if (tempMg.gameObject != mTrack)
                {
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(tempMg.pointArr);
                    AddSpecialTrackPath(tempMg.pointArr);
                }

                // Distances are measured from the take-off position recorded in Update.
                Transform targetTransform = GetTargetTransform(aTempPos, tempMg.pointArr, tempTarGet);

                GetComponent<Animator>().SetTrigger("IsJump");
                // The turn and the move run side by side for 0.8 s, and the move runs at constant
                // speed.
                transform.parent.parent.transform.DOLookAt(targetTransform.position, 0.8f);
                transform.parent.parent.transform.DOMove(targetTransform.position, 0.8f)
                    .SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        // Movement resumes only when the landing point is in the path list.
                        // Otherwise the flags cleared at take-off stay cleared.
                        if (mSpecialTrackPath.Contains(targetTransform))
                        {
                            int index = mSpecialTrackPath.IndexOf(targetTransform);
                            mChangeSpecialTrackPathmIndex = index;
                            // A landing index below the take-off index means the jump went back
                            // along the list. The old track's points, still held by mTrack here,
                            // are cut from both lists before the reference changes. For example,
                            // take-off at 14 and landing at 9 cut the old track.
                            if (aBeginJumpPathIndex > mChangeSpecialTrackPathmIndex)
                            {
                                transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetTrackParent().GetComponent<MapController>().CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                                CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                            }

                            SetReferenceTrack(tempTarGet.transform.parent.transform.parent.transform.parent.gameObject);
                            // If a joint trigger fired in mid-air, the flag is used up and the end
                            // trigger stays off. Otherwise the new track's end trigger is turned
                            // back on.
                            if (!mIsTriggerStartbox)
                            {
                                mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                            }
                            else
                            {
                                mIsTriggerStartbox = false;
                            }
                            // The next track's start trigger is re-armed so its joint can fire
                            // again.
                            if (mTrack.GetComponent<MapGroup>().forward != null)
                            {
                                mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                            }

                            // The mover turns toward the next path point for 0.2 s before movement
                            // resumes. On the last point it is clamped there, as in Update.
                            transform.parent.parent.transform.DOLookAt(mSpecialTrackPath[Mathf.Min(mChangeSpecialTrackPathmIndex + 1, mSpecialTrackPath.Count - 1)].transform.position, 0.2f, AxisConstraint.None, null)
                            .OnComplete(() =>
                            {
                                // All four flags come back here, which ends the jump. The timer
                                // restarts, so the next index advance waits a full interval.
                                mIsMove = true;
                                mChangeSpecialTrackPathmIndexTImer = 0;
                                mIsTimeSpecialTrackPathmIndex = true;
                                mIsCanJump = true;
                            });
                        }
                    });
            }
            else
            {
                // On a miss, the probe line's point 15 is the fall spot, or its last point when it
                // has 15 or fewer. For example, 40 points give element 15, and 10 points give
                // element 9.
                Vector3 tempDisPos = Vector3.zero;
                if (listCount > 15)
                {
                    tempDisPos = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
                }
                else
                {
                    tempDisPos = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[listCount - 1];
                }

                // The lane holder jumps to that spot, converted into the mover's local space, with
                // height 2, one hop and a 1 s duration.
                transform.parent.transform.DOLocalJump(transform.parent.parent.transform.InverseTransformPoint(tempDisPos), 2, 1, 1)
                    .OnComplete(() =>
                    {
                        // Death handling: log the side, lock jumps, stop the tree camera, reset
                        // the path index to 1, and re-arm the current end trigger and the forward
                        // start trigger.
                        if (aIsOnLeft) DDLog.Log("有相邻的左轨道，发射的射线没有碰到轨道，死亡");
                        else DDLog.Log("有相邻的右轨道，发射的射线没有碰到轨道，死亡");

                        mIsCanJump = false;
                        transform.parent.parent.parent.GetComponent<SnakePlayerParent>().mTreeCamera.CameraStop();
                        mChangeSpecialTrackPathmIndex = 1;
                        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                        if (mTrack.GetComponent<MapGroup>().forward != null)
                        {
                            mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                        }
                        // GameOver stops Update's movement, and the game UI found through the
                        // root's SnakeParent is hidden.
                        GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                        transform.parent.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);
                        bool tempIsCanPushFailed = true;
                        // Loaded scenes are scanned so the Failed scene is pushed only when it is
                        // not already loaded.
                        for (int i = 0; i < SceneManager.sceneCount; i++)
                        {
                            if (SceneManager.GetSceneAt(i).name == "Failed")
                            {
                                tempIsCanPushFailed = false;
                                break;
                            }
                        }

                        if (tempIsCanPushFailed)
                        {
                            DDLoadLevel.PushScene("Failed");
                        }
                    });
            }
        }
        else
        {
            // Same fall and death handling for a point count of 999 or more; in this branch the
            // throwing objects are not hidden or moved back to the centre.
            Vector3 tempDisPos = Vector3.zero;
            if (listCount > 15)
            {
                tempDisPos = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
            }
            else
            {
                tempDisPos = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[listCount - 1];
            }

            transform.parent.transform.DOLocalJump(transform.parent.parent.transform.InverseTransformPoint(tempDisPos), 2, 1, 1)
                .OnComplete(() =>
                {
                    if (aIsOnLeft) DDLog.Log("有相邻的左轨道，发射的射线没有碰到轨道，死亡");
                    else DDLog.Log("有相邻的右轨道，发射的射线没有碰到轨道，死亡");

                    mIsCanJump = false;
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().mTreeCamera.CameraStop();
                    mChangeSpecialTrackPathmIndex = 1;
                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                    if (mTrack.GetComponent<MapGroup>().forward != null)
                    {
                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                    }
                    GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                    transform.parent.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);
                    bool tempIsCanPushFailed = true;
                    for (int i = 0; i < SceneManager.sceneCount; i++)
                    {
                        if (SceneManager.GetSceneAt(i).name == "Failed")
                        {
                            tempIsCanPushFailed = false;
                            break;
                        }
                    }

                    if (tempIsCanPushFailed)
                    {
                        DDLoadLevel.PushScene("Failed");
                    }
                });
        }
    }

    /// <summary>
    /// Handles a side jump when no neighbour is listed on that side. The throwing objects are
    /// aligned and shifted as in Update, then enabled only long enough to read LineCtrl's point
    /// list before being hidden and centred. The lane holder then jumps to the chosen point and the
    /// game ends.
    /// </summary>
    void LeftRightJumpNoHaveTrack(bool aIsOnLeft)
    {
        Vector3 tempPos = transform.parent.parent.transform.position;
        transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.rotation = transform.parent.parent.transform.rotation;
        transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.transform.position = transform.parent.parent.transform.position;
        if (aIsOnLeft)
        {
            transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.localPosition = new Vector3(-5, 0, 0);
        }
        else
        {
            transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.localPosition = new Vector3(5, 0, 0);
        }

        transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(true);
        int listCount = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;

        // The point is chosen as in the miss branch of LeftRightJumpHaveTrack: element 15, or the
        // last element.
        Vector3 tempDisPos = Vector3.zero;
        if (listCount > 15)
        {
            tempDisPos = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
        }
        else
        {
            tempDisPos = transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[listCount - 1];
        }


        transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
        transform.parent.parent.parent.GetComponent<SnakePlayerParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);
        transform.parent.transform.DOLocalJump(transform.parent.parent.transform.InverseTransformPoint(tempDisPos), 2, 1, 1)
                .OnComplete(() =>
                {
                    // The death sequence matches the one in LeftRightJumpHaveTrack, with its own
                    // log line for each side.
                    if (aIsOnLeft) DDLog.Log("没有相邻的左轨道，死亡");
                    else DDLog.Log("没有相邻的右轨道，死亡");

                    mIsCanJump = false;
                    transform.parent.parent.parent.GetComponent<SnakePlayerParent>().mTreeCamera.CameraStop();
                    mChangeSpecialTrackPathmIndex = 1;
                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                    if (mTrack.GetComponent<MapGroup>().forward != null)
                    {
                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                    }
                    GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                    transform.parent.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);
                    bool tempIsCanPushFailed = true;
                    for (int i = 0; i < SceneManager.sceneCount; i++)
                    {
                        if (SceneManager.GetSceneAt(i).name == "Failed")
                        {
                            tempIsCanPushFailed = false;
                            break;
                        }
                    }

                    if (tempIsCanPushFailed)
                    {
                        DDLoadLevel.PushScene("Failed");
                    }
                });
    }
}
