/*
 * Moves the snake's head through a run and reacts to what it touches. FixedUpdate either slides it
 * straight along a common track group with an instant sideways offset, or steps it point by point
 * along mSpecialTrackPath on a timer while tweening the offset; in both cases every body segment
 * then records its trail. OnTriggerEnter dispatches on tags: pickups change GamePref counters,
 * obstacles trade cubes for body segments or end the run, and tutorial markers freeze time and
 * move the finger guide. The slide methods launch jumps that read a landing object from the
 * throwing-object preview, tween the snake and camera parent onto it, add that group's points and
 * rebind mTrack. Every point list added here is also handed to MapController first, and every
 * removal is paired, so the two lists stay index-aligned; several death paths repeat one ending
 * that sets GameOver, cuts the body, desaturates the camera, hides the UI and pushes Failed unless
 * it is already loaded.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using RENLAVO;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Reflection;

public class SnakeController : MonoBehaviour {

    /// <summary>
    /// Static, so it is shared by every instance. Input.GetKeyDown stays true for the whole
    /// rendered frame, while FixedUpdate may run several times in that frame. Comparing against
    /// Time.frameCount makes the W key add one segment per rendered frame instead of one per
    /// physics step.
    /// </summary>
    private static int lastFrameCount = 0; 

    /// <summary>
    /// Read only in the Translate calls, where it is scaled by Time.deltaTime, so it is a distance
    /// per second along the parent's forward axis. AddSpeed changes GamePref's mSnakeMoveSpeed, not
    /// this field, so point-to-point stepping and straight movement are tuned separately.
    /// </summary>
    public float mMoveSpeed;                                                                //角色的移动速度
    public bool mIsMove = false;                                                            //是否允许角色移动，默认不允许角色移动
    /// <summary>
    /// Filled only through AddSpecialTrackPath, which skips points already present, and shrunk from
    /// the front in FixedUpdate or by CutSpecialTrackPath. FixedUpdate interpolates between entries
    /// mPathIndex-1 and mPathIndex, so list order is travel order. GetSpecialTrackPath hands out
    /// this same list object.
    /// </summary>
    private List<Transform> mSpecialTrackPath = new List<Transform>();    //角色经过的特殊轨迹段的路线点集合
    private GameObject mTrack;                                                              //角色所在的轨道段，默认是开始游戏时检测到的第一个轨道段
    [SerializeField]
    private GameObject mCamera;
    /// <summary>
    /// Index of the point the snake is heading to; the entry before it is where the current
    /// interpolation starts, so it must be at least 1 while a special group is followed. Starting
    /// at 5 makes the first step run from point 4 to point 5 of the start group. FixedUpdate clamps
    /// it to the last index, landings set it one past the landing point, and the death paths reset
    /// it to 1 or 2.
    /// </summary>
    private int mPathIndex = 5;                                                             //角色目前在特殊轨迹段路线点集合中对应的索引
    private bool mIsSnakePlayAnimation = false;                                             //角色是否在播放动画
    [SerializeField]
    private TextMesh mSnakeBodyCount;                                                       //角色身体节数文本
    /// <summary>
    /// Time spent in the current point-to-point step on a special group. Multiplied by GamePref's
    /// mSnakeMoveSpeed it becomes the Lerp factor, and a step ends once it passes mSnakeMoveTime,
    /// which AddSpeed sets to 1/mSnakeMoveSpeed, so the factor sweeps from 0 to about 1 per step.
    /// Example: speed 7 gives a step of about 0.143 s, and mTimer 0.07 gives a factor of 0.49.
    /// </summary>
    private float mTimer;                                                                   //每个时间段的时间计时器
    /// <summary>
    /// Value of mPathIndex at take-off. While mIsUseJump is set, neutral steering blends rotation
    /// from this point rather than from the previous one. On landing, a value larger than the new
    /// mPathIndex means the snake landed earlier in the list, and the current group's points are
    /// then cut from both lists.
    /// </summary>
    int mBeginJumpPathIndex;
    /// <summary>
    /// Raised at take-off and cleared at the first waypoint step in FixedUpdate, so the
    /// take-off-based rotation blend lasts until the first step boundary after movement resumes.
    /// </summary>
    bool mIsUseJump = false;
    bool mIsJumpEnd = true;
    private bool mIsShowSnake = true;
    GameObject mSnakeCamera;
    /// <summary>
    /// Cleared by the turn tags in OnTriggerEnter and restored together by the turn-complete tag.
    /// While false, the matching slide method does nothing except reset GamePref's mSlideType.
    /// </summary>
    bool mIsCanJumpLeft = true;
    bool mIsCanJumpRight = true;
    float mBeginJumpY;
    /// <summary>
    /// Raised by SetReferenceTrack. FixedUpdate clears it at once when no earlier points are
    /// recorded, or else after dropping those earlier points once the snake has moved past them.
    /// </summary>
    bool mIsSetReferenceTrack = false;
    /// <summary>
    /// Size of mSpecialTrackPath just before the latest AddSpecialTrackPath, that is, how many
    /// leading entries belong to groups before the newest one. FixedUpdate removes exactly that
    /// many from the front of both lists and then zeroes it.
    /// </summary>
    int mSpecialTrackPathCount = 0;
    bool mIsTriggerStartbox = false;
    /// <summary>
    /// True while the finger guide is showing during a first play. Several handlers hide the guide
    /// and pause tween id 200 only when it is set, then clear it.
    /// </summary>
    bool mIsShowGuide = false;
    GameObject mFingerGuide;
    [SerializeField]
    private GameObject mGameSceneDuanTipe;
    public bool mIsTiltClick = false;
    /// <summary>
    /// Target roll in degrees for the snake camera on special groups: -15 while steering left, 15
    /// while steering right, 0 otherwise. FixedUpdate eases the camera's local Z toward it each
    /// step.
    /// </summary>
    private float mCameraRatationZ;
    private float mCameraRatationZTime;
    /// <summary>
    /// True from any slide take-off until the landing or death callback clears it. The obstacle
    /// handlers read it: a solid obstacle hit mid-jump pauses every tween, and a destructible
    /// obstacle hit mid-jump counts only the cubes from the touched one onwards.
    /// </summary>
    private bool mIsSnakeJump;
    public Text testText;

    static System.Action ik;
    /// <summary>
    /// Finds the sibling named Camera, the finger guide and the body-count text, then binds mTrack
    /// to the start group of the first map region. If that group is special its points are
    /// registered, and ShowSnakeBody shows the starting length. This must run before FixedUpdate
    /// reads mTrack.
    /// </summary>
    void Start()
    {
        mCamera = transform.parent.transform.Find("Camera").gameObject;
        mFingerGuide = transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetFingerGuide();

        mSnakeBodyCount = transform.Find("SnakeBodyCount").GetComponent<TextMesh>();
        SetReferenceTrack(transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().regionList[0].GetComponent<MapRegion>().startGroup.gameObject);
        if (mTrack.GetComponent<MapGroup>().GetTrackType() == TrackType.Special)
        {
            // MapController receives the array before the local list does, matching every other
            // add in this class, so both lists start with the same entries in the same order.
            transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
            AddSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
            // Reading index 4 requires the special start group to hold at least five points.
            DDLog.Log(mTrack.GetComponent<MapGroup>().pointArr[4].position);
        }
        mSnakeCamera = transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnakeCamera();
        ShowSnakeBody();
    }

    /// <summary>
    /// True for the keyboard arrow or the on-screen tilt flag in GamePref. Callers test IsLeft
    /// before IsRight, so when both sides are active the left side wins.
    /// </summary>
    private bool IsLeft()
    {
        return Input.GetKey(KeyCode.LeftArrow) || GamePref.sInstance.mIsLeftTiltButtonClick;
    }

    private bool IsRight()
    {
        return Input.GetKey(KeyCode.RightArrow) || GamePref.sInstance.mIsRightTiltButtonClick;
    }

    void FixedUpdate()
    {
        
        // Pressing W adds one body segment exactly as eating food does, raises the recorded length
        // and refreshes the counter, outside any game-state check.
        if (Input.GetKeyDown(KeyCode.W) && lastFrameCount != Time.frameCount)
        {
            lastFrameCount = Time.frameCount;
            int tempCount = transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake().Count;
            // Chooses the segment that spawns the new one. When the recorded length fits within
            // the segment objects, the spawn comes from index mSnakeBodyCount-1; otherwise from
            // the last object. Example: length 3 with 5 objects spawns from index 2; length 6 with
            // 4 objects spawns from index 3.
            if (GamePref.sInstance.mSnakeBodyCount <= tempCount)
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake()[GamePref.sInstance.mSnakeBodyCount - 1].transform.parent.GetComponent<SnakeFollow>().CreatFollowSnake();
            }
            else
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake()[tempCount - 1].transform.parent.GetComponent<SnakeFollow>().CreatFollowSnake();
            }
            GamePref.sInstance.mSnakeBodyCount++;
            ShowSnakeBody();
        }
        // Movement and trail recording happen only in PlayGame. In any other state the tilt button
        // flags are cleared every step, so a press made outside play does not steer the snake when
        // play resumes.
        if (GamePref.sInstance.mGameState == GamePref.GameState.PlayGame)
        {
            if (mIsMove)
            {
                //判断角色当前所在的轨迹段是不是平凡轨迹段
                if (mTrack.GetComponent<MapGroup>().GetTrackType() == TrackType.Common)
                {
                    //判断角色触发左右倾斜按钮函数之前是左倾斜还是右倾斜
                    if (IsLeft())
                    {
                        // On common groups the sideways offset is written directly as -1.3, 1.3 or
                        // 0 on every step with no tween, so releasing a button recentres the head
                        // at once.
                        transform.localPosition = new Vector3(-1.3f, 0, 0);
                    }
                    else if (IsRight())
                    {
                        transform.localPosition = new Vector3(1.3f, 0, 0);
                    }
                    else
                    {
                        transform.localPosition = new Vector3(0, 0, 0);
                    }
                    

                    //判断角色当前的位置Z轴坐标是否大于了角色当前所在轨迹段的终点位置，条件为false就代表角色没有越过当前所在的轨迹段段，反之角色越过了当前所在的轨迹段
                    if (transform.parent.position.z > mTrack.GetComponent<MapGroup>().endPos.z + mTrack.transform.parent.GetComponent<MapRegion>().start.z && mTrack.GetComponent<MapGroup>().forward == null)
                    {
                        
                        // Reached when the parent's world Z is past the group's end and no forward
                        // group exists. endPos is stored relative to the region, so the region's
                        // start Z is added to compare world values. The run ends: movement stops,
                        // GameOver is set, Failed is pushed, and gravity plus a forward force of
                        // 250 drop the head; after 1 s gravity is switched off and velocity zeroed
                        // so it stops falling.
                        mIsMove = false;                    //禁止角色移动
                        DDLog.Log("死亡");
                        GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                        DDLoadLevel.PushScene("Failed");
                        this.GetComponent<Rigidbody>().useGravity = true;
                        this.GetComponent<Rigidbody>().AddForce(Vector3.forward * 250);
                        _DDDelayExtention.DelayCall(this, 1.0f, () =>
                        {
                            this.GetComponent<Rigidbody>().useGravity = false;
                            this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        });
                        
                    }
                    else
                    {

                        // Switches mTrack to the forward group once the parent's Z is inside that
                        // group's start-to-end span, converted to world Z by adding the forward
                        // group's region start. Example: startPos.z 0, endPos.z 30 and region
                        // start.z 100 switch for any Z from 100 to 130. The forward translate
                        // below still runs in the same step.
                        if (mTrack.GetComponent<MapGroup>().forward != null)
                        {
                            if (transform.parent.position.z >= mTrack.GetComponent<MapGroup>().forward.startPos.z + mTrack.GetComponent<MapGroup>().forward.gameObject.transform.parent.GetComponent<MapRegion>().start.z)
                            {
                                if (transform.parent.position.z <= mTrack.GetComponent<MapGroup>().forward.endPos.z + mTrack.GetComponent<MapGroup>().forward.gameObject.transform.parent.GetComponent<MapRegion>().start.z)
                                {
                                    SetReferenceTrack(mTrack.GetComponent<MapGroup>().forward.gameObject);
                                }
                            }

                        }
                        //如果没有越过当前所在的轨迹段，角色就向Z轴正方向移动
                        transform.parent.Translate(Vector3.forward * mMoveSpeed * Time.deltaTime);
                        
                    }


                }

                else//特殊的轨迹段
                {
                    //判断 移动的时间间隔定时器 是否大于 规定的时间间隔
                    mTimer += Time.deltaTime;
                    // Subtracting the step length instead of zeroing keeps the overshoot, so the
                    // steps keep pace with real time. Example: a step of 0.143 s and mTimer 0.150
                    // leave 0.007 s already spent in the next step.
                    if (mTimer > GamePref.sInstance.mSnakeMoveTime)
                    {
                        //计时器减去一个规定的时间间隔
                        mTimer -= GamePref.sInstance.mSnakeMoveTime;
                        //下一帧角色会移动到记录特殊轨迹段位置的集合中的下一个元素。
                        mPathIndex++;
                        // Drops the points of earlier groups once they are behind. The inner test
                        // passes when mPathIndex reaches mSpecialTrackPathCount+2, so the step in
                        // progress already starts from a point of the newest group. Example: with
                        // 10 old points, at mPathIndex 12 ten entries leave the front of each list
                        // and mPathIndex becomes 2, so the step still runs from the same point,
                        // now index 1, to the same target, now index 2.
                        if (mIsSetReferenceTrack)
                        {
                            if (mSpecialTrackPathCount > 0)
                            {
                                if (mPathIndex - mSpecialTrackPathCount > 1)
                                {
                                    mIsSetReferenceTrack = false;
                                    MapController mMapController = transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>();
                                    for (int i = 0; i < mSpecialTrackPathCount; i++)
                                    {
                                        mSpecialTrackPath.RemoveAt(0);
                                        // MapController's list is trimmed by the same count here
                                        // and receives the same additions everywhere in this
                                        // class, which keeps both lists aligned entry for entry.
                                        mMapController.mSpecialTrackPath.RemoveAt(0);
                                    }
                                    mPathIndex = mPathIndex - mSpecialTrackPathCount;
                                    mSpecialTrackPathCount = 0;
                                }
                            }
                            else
                            {
                                mIsSetReferenceTrack = false;
                            }
                        }
                        // Cleared at every step boundary, so a take-off-based rotation blend ends
                        // here and mBeginJumpPathIndex returns to 0.
                        mIsUseJump = false;
                        mBeginJumpPathIndex = 0;
                        
                        //如果角色即将移动到的索引大于记录特殊轨迹段位置的集合中的最后一个元素，就将其作为集合中最后一个元素
                        if (mPathIndex > mSpecialTrackPath.Count - 1)
                        {
                            // Clamping to the last entry makes the branches below take their plain
                            // forward-translation path, which is how the snake keeps moving when
                            // no further points have been added.
                            mPathIndex = mSpecialTrackPath.Count - 1;
                        }
                    }
                    //判断角色是否左倾斜
                    if (IsLeft())
                    {
                        // Steering left on a special group sets the camera roll target to -15 and
                        // tweens the local X offset to -1.3 over 0.2 s. The tween is skipped when
                        // the offset already equals -1.3 exactly. The right and neutral branches
                        // work the same way with 1.3 and 0.
                        mCameraRatationZ = -15;
                        mCameraRatationZTime = Time.time;
                        if (transform.localPosition.x == -1.3f)
                        {
                            transform.localPosition = new Vector3(-1.3f, 0, 0);
                        }
                        else
                        {
                            transform.DOLocalMoveX(-1.3f, 0.2f);

                        }
                        //判断角色是否已经移动到了记录特殊轨迹段位置的集合中的最后一个元素上了
                        if (mPathIndex == mSpecialTrackPath.Count - 1)
                        {
                           
                            //角色继续以固定速度向Z轴正方向移动
                            transform.parent.Translate(Vector3.forward * mMoveSpeed * Time.deltaTime);
                            // The camera parent receives the same translation here, and the same
                            // rotation and position in the other branch, so it tracks the snake
                            // along special groups.
                            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.Translate(Vector3.forward * mMoveSpeed * Time.deltaTime);
                        }
                        else
                        {
                            //根据移动的时间间隔定时器和规定的移动速度，角色会移动到记录的特殊轨迹段位置的索引对应的元素所在的位置
                            transform.parent.rotation = Quaternion.Lerp(mSpecialTrackPath[mPathIndex - 1].transform.parent.transform.rotation, mSpecialTrackPath[mPathIndex].transform.parent.transform.rotation, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                            // Rotation comes from each point's parent transform and position from
                            // the point itself. Lerp clamps the factor mTimer*mSnakeMoveSpeed to
                            // 0..1, so if a step runs long the snake rests on the target point
                            // until the step advances.
                            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.rotation = Quaternion.Lerp(mSpecialTrackPath[mPathIndex - 1].transform.parent.transform.rotation, mSpecialTrackPath[mPathIndex].transform.parent.transform.rotation, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                            transform.parent.position = Vector3.Lerp(mSpecialTrackPath[mPathIndex - 1].position, mSpecialTrackPath[mPathIndex].position, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.position = Vector3.Lerp(mSpecialTrackPath[mPathIndex - 1].position, mSpecialTrackPath[mPathIndex].position, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                        }
                        
                        
                    }
                    else if (IsRight())
                    {
                        mCameraRatationZ = 15;
                        mCameraRatationZTime = Time.time;
                        if (transform.localPosition.x == 1.3f)
                        {
                            transform.localPosition = new Vector3(1.3f, 0, 0);
                        }
                        else
                        {
                            transform.DOLocalMoveX(1.3f, 0.2f);

                        }
                        //判断角色是否已经移动到了记录特殊轨迹段位置的集合中的最后一个元素上了
                        if (mPathIndex == mSpecialTrackPath.Count - 1)
                        {
                            //角色继续以固定速度向Z轴正方向移动
                            transform.parent.Translate(Vector3.forward * mMoveSpeed * Time.deltaTime);
                            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.Translate(Vector3.forward * mMoveSpeed * Time.deltaTime);
                        }
                        else
                        {
                            //根据移动的时间间隔定时器和规定的移动速度，角色会移动到记录的特殊轨迹段位置的索引对应的元素所在的位置
                            transform.parent.rotation = Quaternion.Lerp(mSpecialTrackPath[mPathIndex - 1].transform.parent.transform.rotation, mSpecialTrackPath[mPathIndex].transform.parent.transform.rotation, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.rotation = Quaternion.Lerp(mSpecialTrackPath[mPathIndex - 1].transform.parent.transform.rotation, mSpecialTrackPath[mPathIndex].transform.parent.transform.rotation, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                            transform.parent.position = Vector3.Lerp(mSpecialTrackPath[mPathIndex - 1].position, mSpecialTrackPath[mPathIndex].position, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.position = Vector3.Lerp(mSpecialTrackPath[mPathIndex - 1].position, mSpecialTrackPath[mPathIndex].position, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                        }
                    }
                    else
                    {

                        // Releasing tilt during a first play, after the tilt button was tapped and
                        // while the guide is showing, ends that hint: the guide is hidden and
                        // tween id 200, the finger pulse, is paused.
                        if (mIsTiltClick && GamePref.sInstance.mIsFirstPlay && mIsShowGuide)
                        {
                            mIsShowGuide = false;
                            DOTween.Pause(200);
                            mFingerGuide.SetActive(false);
                        }
                        GamePref.sInstance.mIsLeftTiltButtonClick = false;
                        GamePref.sInstance.mIsRightTiltButtonClick = false;
                        mCameraRatationZ = 0;
                        mCameraRatationZTime = Time.time;
                        if (transform.localPosition.x == 0)
                        {
                            transform.localPosition = new Vector3(0, 0, 0);
                        }
                        else
                        {
                            transform.DOLocalMoveX(0, 0.2f);
                        }
                        //判断角色是否已经移动到了记录特殊轨迹段位置的集合中的最后一个元素上了
                        if (mPathIndex == mSpecialTrackPath.Count - 1)
                        {
                            //角色继续以固定速度向Z轴正方向移动
                            transform.parent.Translate(Vector3.forward * mMoveSpeed * Time.deltaTime);
                            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.Translate(Vector3.forward * mMoveSpeed * Time.deltaTime);
                        }
                        else
                        {
                            // On neutral steering right after a jump, rotation blends from the
                            // take-off point to the current target instead of from the previous
                            // point. The bound check skips the blend when the list has shrunk to
                            // or below the take-off index, leaving rotation unchanged for that
                            // step.
                            if (mIsUseJump)
                            {
                                if (mBeginJumpPathIndex < mSpecialTrackPath.Count)
                                {
                                    transform.parent.rotation = Quaternion.Lerp(mSpecialTrackPath[mBeginJumpPathIndex].transform.parent.transform.rotation, mSpecialTrackPath[mPathIndex].transform.parent.transform.rotation, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                                    transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.rotation = Quaternion.Lerp(mSpecialTrackPath[mBeginJumpPathIndex].transform.parent.transform.rotation, mSpecialTrackPath[mPathIndex].transform.parent.transform.rotation, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                                }
                            }
                            else
                            {
                                //根据移动的时间间隔定时器和规定的移动速度，角色会移动到记录的特殊轨迹段位置的索引对应的元素所在的位置
                                transform.parent.rotation = Quaternion.Lerp(mSpecialTrackPath[mPathIndex - 1].transform.parent.transform.rotation, mSpecialTrackPath[mPathIndex].transform.parent.transform.rotation, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                                transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.rotation = Quaternion.Lerp(mSpecialTrackPath[mPathIndex - 1].transform.parent.transform.rotation, mSpecialTrackPath[mPathIndex].transform.parent.transform.rotation, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                            }
                            // Position interpolates between the previous and target points whether
                            // or not a jump blend is active.
                            transform.parent.position = Vector3.Lerp(mSpecialTrackPath[mPathIndex - 1].position, mSpecialTrackPath[mPathIndex].position, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.position = Vector3.Lerp(mSpecialTrackPath[mPathIndex - 1].position, mSpecialTrackPath[mPathIndex].position, mTimer * GamePref.sInstance.mSnakeMoveSpeed);
                        }
                        
                    }

                    //计算摄像机要旋转的角度，使摄像机角度跟随角色的倾斜角度
                    float angelZ = GetInspectorRotatiomValue(mSnakeCamera).z;
                    // Using Time.deltaTime as the Lerp factor closes that fraction of the
                    // remaining gap each step, an easing that slows near the target. Example:
                    // deltaTime 0.02, roll 0 and target 15 give 0.3 degrees this step. The Y angle
                    // is forced to 0 when the result is written back.
                    float newAngelZ = Mathf.Lerp(angelZ, mCameraRatationZ, Time.deltaTime);
                    mSnakeCamera.transform.localEulerAngles = new Vector3(mSnakeCamera.transform.localEulerAngles.x, 0, newAngelZ);

                }
            }
            // Runs on every PlayGame step whether or not mIsMove is set, so segments keep
            // recording their trail during jumps and stops.
            int mCount = transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake().Count;
            for (int i = 0; i < mCount; i++)
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake()[i].transform.parent.GetComponent<SnakeFollow>().RecordFollow();
            }
        }
        else
        {
            GamePref.sInstance.mIsLeftTiltButtonClick = false;
            GamePref.sInstance.mIsRightTiltButtonClick = false;
        }
    }

    /// <summary>
    /// Besides storing the group, raises mIsSetReferenceTrack so FixedUpdate can drop points of
    /// earlier groups. Start, the common-track switch, the link trigger and jump landings call it.
    /// </summary>
    public void SetReferenceTrack(GameObject go)
    {
        mTrack = go;
        mIsSetReferenceTrack = true;
    }

    //碰撞检测
    void OnTriggerEnter(Collider collider)
    {
        // The touched sphere collider is turned off first so the same pickup cannot fire again,
        // then the walk up through parents sharing the tag reaches the outermost tagged object,
        // which holds Map_el_Gold. That object runs Move and goes to MapPoolManager's despawn
        // rather than Destroy, mCoinCount rises by one and the change event is sent.
        if (collider.gameObject.tag == "tag_金币")                                                       //吃到金币
        {
            GamePool.SpawnPlayAudio_吃到金币的声音(this);
            GameObject gold = collider.gameObject;
            gold.GetComponent<SphereCollider>().enabled = false;
            while (true)
            {
                if (gold.transform.parent.gameObject.tag == "tag_金币")
                {
                    gold = gold.transform.parent.gameObject;
                }
                else
                {
                    break;
                }
            }
            gold.GetComponent<Map_el_Gold>().Move();
            MapPoolManager.Instance.mDespawnGold(gold.GetComponent<Map_el_Gold>());
            GamePref.sInstance.mCoinCount++;
            RENLAVO.DDEvent.SendEvent(GameEventType.ChangeCoin_修改金币的个数, null);
        }
        // Walks up to the outermost object with the same tag, plays its particles and destroys it.
        // The oil tip is shown only while GamePref's flag is unset. Oil rises by 10 and is capped
        // at 100, so 95 becomes 100, before the oil display refreshes.
        if (collider.gameObject.tag == "tag_绿色油箱")                                                   //吃到绿色油箱
        {
            GamePool.SpawnPlayAudio_吃到油箱的声音(this);
            GameObject oilDrum = collider.gameObject;
            while (true)
            {
                if (oilDrum.transform.parent.gameObject.tag == "tag_绿色油箱")
                {
                    oilDrum = oilDrum.transform.parent.gameObject;
                }
                else
                {
                    break;
                }
            }
            oilDrum.GetComponent<Map_el_Baterry>().PlayPS();
            Destroy(oilDrum);
            if (!GamePref.sInstance.mHaveShowOilTipe)
            {
                GamePref.sInstance.mHaveShowOilTipe = true;
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().ShowOilTipe();
            }
            GamePref.sInstance.mOilMassNumber += 10;
            if (GamePref.sInstance.mOilMassNumber >= 100)
            {
                GamePref.sInstance.mOilMassNumber = 100;
            }
            transform.parent.transform.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().ShowGameSceneOilDrumFrontGround();
        }
        // Same steps as the previous handler but adds 30: 80 would reach 110 and is capped to 100.
        if (collider.gameObject.tag == "tag_红色油箱")                                                    //吃到红色油箱
        {

            GamePool.SpawnPlayAudio_吃到油箱的声音(this);
            GameObject oilDrum = collider.gameObject;
            while (true)
            {
                if (oilDrum.transform.parent.gameObject.tag == "tag_红色油箱")
                {
                    oilDrum = oilDrum.transform.parent.gameObject;
                }
                else
                {
                    break;
                }
            }
            oilDrum.GetComponent<Map_el_Baterry>().PlayPS();
            Destroy(oilDrum);
            if (!GamePref.sInstance.mHaveShowOilTipe)
            {
                GamePref.sInstance.mHaveShowOilTipe = true;
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().ShowOilTipe();
            }
            GamePref.sInstance.mOilMassNumber += 30;
            if (GamePref.sInstance.mOilMassNumber >= 100)
            {
                GamePref.sInstance.mOilMassNumber = 100;
            }
            transform.parent.transform.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().ShowGameSceneOilDrumFrontGround();

        }
        // Grows one segment using the same spawn index rule as the W key and raises the recorded
        // length. The segment list is read again after the spawn call, one pooled particle effect
        // is parented to each segment at its local origin with unit scale, and the counter is
        // refreshed last.
        if (collider.gameObject.tag == "tag_食物")                                                        //吃到食物
        {
            GamePool.SpawnPlayAudio_吃到食物的声音(this);
            GameObject food = collider.gameObject;
            while (true)
            {
                if (food.transform.parent.gameObject.tag == "tag_食物")
                {
                    food = food.transform.parent.gameObject;
                }
                else
                {
                    break;
                }
            }
            food.GetComponent<Map_el_Food>().PlayPS();
            Destroy(food);
            int tempCount = transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake().Count;
            if (GamePref.sInstance.mSnakeBodyCount <= tempCount)
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake()[GamePref.sInstance.mSnakeBodyCount - 1].transform.parent.GetComponent<SnakeFollow>().CreatFollowSnake();
            }
            else
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake()[tempCount - 1].transform.parent.GetComponent<SnakeFollow>().CreatFollowSnake();
            }
            GamePref.sInstance.mSnakeBodyCount++;
            int mCountNew = transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake().Count;
            for (int i = 0; i < mCountNew; i++)
            {
                GameObject effectGo = GamePool.Spawn_每个身体播放的粒子(this).gameObject;
                effectGo.transform.parent = transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnake()[i].transform;
                effectGo.transform.localScale = new Vector3(1, 1, 1);
                effectGo.transform.localPosition = new Vector3(0, 0, 0);
            }
            ShowSnakeBody();

        }
        // Only plays a sound; no speed value is changed in this handler.
        if (collider.gameObject.tag == "tag_加速buff")                                                    //吃到加速的buff
        {
            GamePool.SpawnPlayAudio_吃到加速的buff的声音(this);
        }
        // Movement stops, the step timer resets, the head collider is turned off and tweens with
        // id 100, the id given to the jump tweens in this class, are paused. During a first play
        // the scene is reloaded in StartGame state instead of ending the run.
        if (collider.gameObject.tag == "tag_不可消除的的障碍")                                            //撞到不可消除的的障碍
        {
            DDVibrator.Vibrate毫秒(50);
            GamePool.SpawnPlayAudio_撞到不可消除的的障碍的声音(this);
            
            mTimer = 0;
            mIsMove = false;
            GetComponent<SphereCollider>().enabled = false;
            DOTween.Pause(100);
            if (GamePref.sInstance.mIsFirstPlay)
            {
                GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                MapController.Instance.Func_加载场景之前调用();
                RENLAVO.DDLoadLevel.LoadRoot("Game 1");
            }
            else
            {
                // Mid-jump every tween is paused as well, including ones without id 100; apart
                // from that and the log position, the two branches run the same ending.
                if (mIsSnakeJump)
                {
                    DOTween.PauseAll();
                    DDLog.Log("碰撞到不可消除的的障碍，死亡");

                    // The ending: the group's end trigger and the forward group's start trigger
                    // are switched back on, all segments are cut, GameOver is set, the background
                    // tree camera stops, the game UI is hidden and the camera saturation fades to
                    // 0.
                    mPathIndex = 1;
                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                    if (mTrack.GetComponent<MapGroup>().forward != null)
                    {
                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                    }
                    transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                    GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                    GameObject mTreeSignEnvironment = GameObject.Find("GameSceneBgTreeEnvironment");
                    if (mTreeSignEnvironment != null)
                    {
                        mTreeSignEnvironment.GetComponent<GameSceneBgTreeEnvironment>().CameraStop();
                    }
                    transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                    SnakeDeathCameraEffect(0);
                    // Loaded scenes are scanned so Failed is pushed only when it is not already
                    // loaded; the same scan appears in the other endings below.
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
                }
                else
                {
                    DDLog.Log("碰撞到不可消除的的障碍，死亡");

                    mPathIndex = 1;
                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                    if (mTrack.GetComponent<MapGroup>().forward != null)
                    {
                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                    }
                    transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                    GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                    GameObject mTreeSignEnvironment = GameObject.Find("GameSceneBgTreeEnvironment");
                    if (mTreeSignEnvironment != null)
                    {
                        mTreeSignEnvironment.GetComponent<GameSceneBgTreeEnvironment>().CameraStop();
                    }
                    transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                    SnakeDeathCameraEffect(0);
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
                }
            }
            
            
        }
        // The touched cube's ms field gives the whole obstacle, whose cubeList drives the outcome.
        // The head collider stays off while the cubes are resolved and is turned back on only
        // where the snake has segments left over. During a first play the scene is reloaded
        // instead.
        if (collider.gameObject.tag == "tag_可消除的的障碍")                                              //撞到可消除的的障碍
        {
            GamePool.SpawnPlayAudio_撞到可消除的的障碍的声音(this);
            DDVibrator.Vibrate毫秒(50);

            Map_el_StaticObstacleCube obstacleCube = collider.gameObject.GetComponent<Map_el_StaticObstacleCube>();
            Map_el_StaticObstacle element = obstacleCube.ms;
            GetComponent<SphereCollider>().enabled = false;
            if (GamePref.sInstance.mIsFirstPlay)
            {
                GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                MapController.Instance.Func_加载场景之前调用();
                RENLAVO.DDLoadLevel.LoadRoot("Game 1");
            }
            else
            {
                // Hides the obstacle's extreme-jump box, when the parent has the component and the
                // box is set, before any cube is resolved.
                if (collider.gameObject.transform.parent.GetComponent<Map_el_StaticObstacle>() != null && collider.gameObject.transform.parent.GetComponent<Map_el_StaticObstacle>().box_极限跳跃 != null)
                {
                    collider.gameObject.transform.parent.GetComponent<Map_el_StaticObstacle>().box_极限跳跃.gameObject.SetActive(false);
                }
                if (!mIsSnakeJump)
                {
                    //关闭障碍所有方块的碰撞盒检测
                    int countCube = element.cubeList.Count;
                    // All cube colliders go off first so the remaining cubes cannot fire while
                    // this hit is resolved.
                    for (int i = 0; i < countCube; i++)
                    {
                        element.cubeList[i].GetComponent<BoxCollider>().enabled = false;
                    }

                    // Not jumping, so the whole obstacle is compared with the recorded length.
                    // When longer, each cube bursts and gives its reward, the obstacle is
                    // destroyed, one segment is cut per cube and the head collider comes back.
                    // Example: 5 segments against 3 cubes leave 2.
                    if (GamePref.sInstance.mSnakeBodyCount > countCube)//当长度大于障碍方块
                    {
                        for (int i = 0; i < countCube; i++)
                        {
                            element.cubeList[i].GetComponent<Map_el_StaticObstacleCube>().PlayParticleCubeBoom();
                            element.cubeList[i].GetComponent<Map_el_StaticObstacleCube>().Func_获得一个金币或者一个能量();
                        }
                        Destroy(collider.gameObject.transform.parent.gameObject);

                        for (int i = 0; i < countCube; i++)
                        {
                            transform.parent.parent.GetComponent<SnakeParent>().CutSnakeBody();
                        }
                        GetComponent<SphereCollider>().enabled = true;
                    }
                    else if (GamePref.sInstance.mSnakeBodyCount == countCube) //当长度等于障碍方块
                    {
                        // Equal length: cubes burst without rewards, the obstacle is destroyed,
                        // one segment is cut per cube, and the head collider stays off.
                        for (int i = 0; i < countCube; i++)
                        {
                            element.cubeList[i].GetComponent<Map_el_StaticObstacleCube>().PlayParticleCubeBoom();

                        }
                        Destroy(collider.gameObject.transform.parent.gameObject);
                        for (int i = 0; i < countCube; i++)
                        {
                            transform.parent.parent.GetComponent<SnakeParent>().CutSnakeBody();
                        }
                    }
                    else //当长度小于障碍方块
                    {
                        // The snake is shorter: one cube is destroyed per segment, taken from the
                        // end of cubeList, and each destroyed cube gives its reward. Removing from
                        // the end keeps the lower indices valid inside the loop. Example: 2
                        // segments against 5 cubes destroys cubes 4 and 3, rewards come from them,
                        // and 3 cubes remain.
                        int bodyCount = GamePref.sInstance.mSnakeBodyCount;
                        for (int i = 0; i < bodyCount; i++)
                        {
                            element.cubeList[countCube - i - 1].GetComponent<Map_el_StaticObstacleCube>().PlayParticleCubeBoom();
                            element.cubeList[countCube - i - 1].GetComponent<Map_el_StaticObstacleCube>().Func_获得一个金币或者一个能量();
                            Destroy(element.cubeList[countCube - i - 1].gameObject);
                            element.cubeList.RemoveAt(countCube - i - 1);
                            transform.parent.parent.GetComponent<SnakeParent>().CutSnakeBody();
                        }
                    }


                }
                else
                {
                    //关闭障碍所有方块的碰撞盒检测
                    int countCube = element.cubeList.Count;
                    for (int i = 0; i < countCube; i++)
                    {
                        element.cubeList[i].GetComponent<BoxCollider>().enabled = false;
                    }
                    // Mid-jump only the touched cube and those after it in cubeList count.
                    // Example: 5 cubes touched at index 2 give a count of 3, indices 2, 3 and 4.
                    // In each case below cubes are taken from the end of the list, so removing
                    // them keeps the lower indices valid inside the loop.
                    int mIndex = element.cubeList.IndexOf(collider.gameObject.GetComponent<Map_el_StaticObstacleCube>());
                    int count = countCube - mIndex;



                    // Longer than that count: those cubes burst, give rewards and are destroyed
                    // and removed, one segment is cut for each, and the head collider comes back.
                    // Earlier cubes remain, still with their colliders off.
                    if (GamePref.sInstance.mSnakeBodyCount > count)//当长度大于障碍方块
                    {
                        for (int i = 0; i < count; i++)
                        {
                            element.cubeList[countCube - i - 1].GetComponent<Map_el_StaticObstacleCube>().PlayParticleCubeBoom();
                            element.cubeList[countCube - i - 1].GetComponent<Map_el_StaticObstacleCube>().Func_获得一个金币或者一个能量();
                            Destroy(element.cubeList[countCube - i - 1].gameObject);
                            element.cubeList.RemoveAt(countCube - i - 1);
                            transform.parent.parent.GetComponent<SnakeParent>().CutSnakeBody();
                        }

                        GetComponent<SphereCollider>().enabled = true;
                    }
                    else if (GamePref.sInstance.mSnakeBodyCount == count) //当长度等于障碍方块
                    {
                        // Equal length: all tweens are paused first, stopping the jump in mid-air,
                        // then the counted cubes burst, reward, and are removed with one segment
                        // cut each.
                        DOTween.PauseAll();
                        for (int i = 0; i < count; i++)
                        {
                            element.cubeList[countCube - i - 1].GetComponent<Map_el_StaticObstacleCube>().PlayParticleCubeBoom();
                            element.cubeList[countCube - i - 1].GetComponent<Map_el_StaticObstacleCube>().Func_获得一个金币或者一个能量();
                            Destroy(element.cubeList[countCube - i - 1].gameObject);
                            element.cubeList.RemoveAt(countCube - i - 1);
                            transform.parent.parent.GetComponent<SnakeParent>().CutSnakeBody();
                        }
                    }
                    else //当长度小于障碍方块
                    {
                        // Shorter: after pausing all tweens, only as many cubes as segments are
                        // removed from the end. Example: 3 segments against a count of 5 touched
                        // at index 0 remove indices 4, 3 and 2, leaving two cubes.
                        DOTween.PauseAll();
                        int bodyCount = GamePref.sInstance.mSnakeBodyCount;
                        for (int i = 0; i < bodyCount; i++)
                        {
                            element.cubeList[countCube - i - 1].GetComponent<Map_el_StaticObstacleCube>().PlayParticleCubeBoom();
                            element.cubeList[countCube - i - 1].GetComponent<Map_el_StaticObstacleCube>().Func_获得一个金币或者一个能量();
                            Destroy(element.cubeList[countCube - i - 1].gameObject);
                            element.cubeList.RemoveAt(countCube - i - 1);
                            transform.parent.parent.GetComponent<SnakeParent>().CutSnakeBody();
                        }
                    }
                }
                

            }

        }
        // Walks up to the outermost object with the same tag, plays its particles and destroys it,
        // cuts one segment and turns the head collider back on. The step timer resets, but mIsMove
        // is left as it was.
        if (collider.gameObject.tag == "tag_动态障碍")                                                    //撞到动态障碍
        {
            GamePool.SpawnPlayAudio_撞到不可消除的的障碍的声音(this);
            DDVibrator.Vibrate毫秒(50);

            mTimer = 0;
            GetComponent<SphereCollider>().enabled = false;
            GameObject obstacle = collider.gameObject;
            while (true)
            {
                if (obstacle.transform.parent.gameObject.tag == "tag_动态障碍")
                {
                    obstacle = obstacle.transform.parent.gameObject;
                }
                else
                {
                    break;
                }
            }
            obstacle.GetComponent<Map_el_MoveObstacle>().PlayPs();
            Destroy(obstacle);

            transform.parent.parent.GetComponent<SnakeParent>().CutSnakeBody();
            GetComponent<SphereCollider>().enabled = true;

        }
        // Starts the obstacle's movement only while its trigger reports it unused, so passing it
        // again plays just the sound.
        if (collider.gameObject.tag == "tag_动态障碍触发器")                                              //撞到动态障碍触发器
        {
            GamePool.SpawnPlayAudio_撞到动态障碍触发器的声音(this);
            if(!collider.gameObject.GetComponent<Map_el_MoveObstacleTrigger>().GetIsUser())
                collider.gameObject.GetComponent<Map_el_MoveObstacleTrigger>().Move();
        }
        // Like the solid-obstacle ending, but no tweens are paused and the track triggers are left
        // as they are. During a first play the scene is reloaded instead.
        if (collider.gameObject.tag == "tag_死亡标签")                                                    //死亡
        {
            GetComponent<SphereCollider>().enabled = false;
            mTimer = 0;
            mIsMove = false;
            if (GamePref.sInstance.mIsFirstPlay)
            {
                GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                MapController.Instance.Func_加载场景之前调用();
                RENLAVO.DDLoadLevel.LoadRoot("Game 1");
            }
            else
            {
                DDLog.Log("碰撞到死亡标签，死亡");

                mPathIndex = 1;
                GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                GameObject mTreeSignEnvironment = GameObject.Find("GameSceneBgTreeEnvironment");
                if (mTreeSignEnvironment!=null)
                {
                    mTreeSignEnvironment.GetComponent<GameSceneBgTreeEnvironment>().CameraStop();
                }

                transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                SnakeDeathCameraEffect(0);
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
                // The head also falls under gravity with a push of 250 along its own forward axis;
                // after 1 s gravity is switched off and velocity zeroed.
                this.GetComponent<Rigidbody>().useGravity = true;
                this.GetComponent<Rigidbody>().AddForce(transform.forward * 250);
                _DDDelayExtention.DelayCall(this, 1.0f, () =>
                {
                    this.GetComponent<Rigidbody>().useGravity = false;
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                });

              
            }
        }
        // Tight-link trigger. The collider's grandparent is the next MapGroup, and its
        // great-grandparent is that group's region. This trigger and the current group's end
        // trigger are switched off. mIsTriggerStartbox, cleared at each take-off, tells a jump in
        // flight not to turn the end trigger back on when it lands.
        if (collider.gameObject.tag == "tag_轨道紧密衔接的标签")
        {
            mIsTriggerStartbox = true;
            TrackType trackType = collider.gameObject.transform.parent.transform.parent.GetComponent<MapGroup>().GetTrackType();
            GameObject mMapRegion = collider.gameObject.transform.parent.transform.parent.transform.parent.gameObject;
            MapGroup mMapGroup = collider.gameObject.transform.parent.transform.parent.GetComponent<MapGroup>();
            collider.gameObject.SetActive(false);
            mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(false);
            if (trackType == TrackType.Special)
            {
                // Points are added only when the linked group is not already mTrack; calling
                // AddSpecialTrackPath with points that are all present would still reset
                // mSpecialTrackPathCount to the full list size.
                if (mTrack != mMapGroup.gameObject)
                {
                    transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mMapGroup.pointArr);
                    AddSpecialTrackPath(mMapGroup.pointArr);
                }
                // A linked group in another region extends the map and calls SetMapKneck before
                // mTrack moves over. For a common linked group nothing happens beyond switching
                // the two triggers off.
                if (mTrack.transform.parent.gameObject != mMapRegion)
                {
                    transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().ExtandMap();
                    transform.parent.transform.parent.GetComponent<SnakeParent>().SetMapKneck();
                }
                SetReferenceTrack(mMapGroup.gameObject);

            }
            else
            {

            }
        }
        // Each of these two tags locks jumping toward one side; the turn-complete tag below
        // unlocks both.
        if (collider.gameObject.tag == "tag_转右")
        {
            mIsCanJumpRight = false;
        }
        if (collider.gameObject.tag == "tag_转左")
        {
            mIsCanJumpLeft = false;
        }
        if (collider.gameObject.tag == "tag_转弯完成")
        {
            mIsCanJumpLeft = true;
            mIsCanJumpRight = true;

        }
        // Time stops and tutorial image 0 starts taking raycasts. During a first play the guide is
        // placed 170 units higher when mHaveAds is set, then pulses forever with id 200 and
        // SetUpdate(true), so it animates while timeScale is 0. The two handlers below work the
        // same way with images 3 and 4 and their own positions.
        if (collider.gameObject.tag == "tag_向上划")
        {
            Time.timeScale = 0;
            transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject()[0].GetComponent<Image>().raycastTarget = true;
            if (GamePref.sInstance.mIsFirstPlay)
            {
                mIsShowGuide = true;
                mFingerGuide.transform.localScale = new Vector3(1, 1, 1);
                if (GamePref.sInstance.mHaveAds)
                {
                    mFingerGuide.transform.localPosition = new Vector3(73, -427, 0);
                }
                else
                {
                    mFingerGuide.transform.localPosition = new Vector3(73, -597, 0);
                }
                mFingerGuide.SetActive(true);
                mFingerGuide.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.0f).SetLoops(-1, LoopType.Yoyo).SetId(200).SetUpdate(true);
            }
        }
        if (collider.gameObject.tag == "tag_向左划")
        {
            Time.timeScale = 0;
            transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject()[3].GetComponent<Image>().raycastTarget = true;
            if (GamePref.sInstance.mIsFirstPlay)
            {
                mIsShowGuide = true;
                mFingerGuide.transform.localScale = new Vector3(1, 1, 1);
                if (GamePref.sInstance.mHaveAds)
                {
                    mFingerGuide.transform.localPosition = new Vector3(-136, -301, 0);
                }
                else
                {
                    mFingerGuide.transform.localPosition = new Vector3(-136, -449, 0);
                }
                mFingerGuide.SetActive(true);
                mFingerGuide.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.0f).SetLoops(-1, LoopType.Yoyo).SetId(200).SetUpdate(true);
            }
        }
        if (collider.gameObject.tag == "tag_向右划")
        {
            Time.timeScale = 0;
            transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject()[4].GetComponent<Image>().raycastTarget = true;
            if (GamePref.sInstance.mIsFirstPlay)
            {
                mIsShowGuide = true;
                mFingerGuide.transform.localScale = new Vector3(1, 1, 1);
                if (GamePref.sInstance.mHaveAds)
                {
                    mFingerGuide.transform.localPosition = new Vector3(312, -301, 0);
                }
                else
                {
                    mFingerGuide.transform.localPosition = new Vector3(312, -449, 0);
                }
                mFingerGuide.SetActive(true);
                mFingerGuide.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.0f).SetLoops(-1, LoopType.Yoyo).SetId(200).SetUpdate(true);
            }
        }
        // Time stops, image 1 stops taking raycasts and image 2 starts. During a first play the
        // running pulse is paused and the guide reappears at a new spot with a single, non-looping
        // pulse that ignores timeScale.
        if (collider.gameObject.tag == "tag_左倾完成")
        {
            Time.timeScale = 0;
            transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject()[1].GetComponent<Image>().raycastTarget = false;
            transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject()[2].GetComponent<Image>().raycastTarget = true;
            if (GamePref.sInstance.mIsFirstPlay)
            {
                DOTween.Pause(200);
                mFingerGuide.SetActive(false);
                mFingerGuide.transform.localScale = new Vector3(1, 1, 1);
                if (GamePref.sInstance.mHaveAds)
                {
                    mFingerGuide.transform.localPosition = new Vector3(312, -133, 0);
                }
                else
                {
                    mFingerGuide.transform.localPosition = new Vector3(312, -277, 0);
                }
                mFingerGuide.SetActive(true);
                mFingerGuide.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.0f).SetUpdate(true).SetId(200);
            }
        }
        // Only during a first play: image 2 stops taking raycasts and the tilt and guide flags are
        // cleared. timeScale is not changed in this handler.
        if (collider.gameObject.tag == "tag_右倾完成")
        {
            if (GamePref.sInstance.mIsFirstPlay)
            {
                transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject()[2].GetComponent<Image>().raycastTarget = false;
                mIsTiltClick = false;
                mIsShowGuide = false;
                DOTween.Pause(200);
                mFingerGuide.SetActive(false);
            }
        }
        // Plays the ring effect on the touched object.
        if (collider.gameObject.tag == "tag_跳跃的圈的特效")
        {

            collider.gameObject.GetComponent<PsCir>().PlayPs();
        }
        // Clears first play in GamePref, hides the guide, pauses its pulse and lets every tutorial
        // image take raycasts again.
        if (collider.gameObject.tag == "tag_指引完成")
        {

            GamePref.sInstance.mIsFirstPlay = false;
            mIsShowGuide = false;
            DOTween.Pause(200);
            mFingerGuide.SetActive(false);
            for (int i = 0; i < transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject().Length; i++)
            {
                transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject()[i].GetComponent<Image>().raycastTarget = true;
            }
        }
        // The trigger's own box collider goes off before Drop, so it fires once.
        if (collider.gameObject.tag == "tag_掉落障碍触发器")
        {
            GamePool.SpawnPlayAudio_撞到动态障碍触发器的声音(this);
            collider.gameObject.GetComponent<BoxCollider>().enabled = false;
            collider.gameObject.GetComponent<Map_el_DropObstacleTrigger>().Drop();
        }
    }

    public GameObject GetTrack()
    {
        return mTrack;
    }

    public GameObject GetCamera()
    {
        return mCamera;
    }

    /// <summary>
    /// Also clears mIsSnakePlayAnimation, so starting or stopping movement from outside leaves the
    /// animation flag lowered.
    /// </summary>
    public void SetIsMove(bool aIsMove)
    {
        mIsMove = aIsMove;
        mIsSnakePlayAnimation = false;
    }

    /// <summary>
    /// Shows GamePref's recorded length, which can differ from the number of segment objects, as
    /// the spawn index choice in FixedUpdate shows.
    /// </summary>
    public void ShowSnakeBody()
    {
        mSnakeBodyCount.gameObject.SetActive(true);
        mSnakeBodyCount.text = GamePref.sInstance.mSnakeBodyCount.ToString();
    }

    /// <summary>
    /// Records the list size before adding, which FixedUpdate later uses to drop the earlier
    /// groups' points, then appends points not already present. Example: 8 entries plus 10 points
    /// of which 2 are present give 16 entries and a count of 8. An empty array only updates the
    /// count.
    /// </summary>
    private void AddSpecialTrackPath(Transform[] addTransforms)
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
    /// Removes each given point that is present. mSpecialTrackPathCount and mPathIndex are not
    /// adjusted here.
    /// </summary>
    private void CutSpecialTrackPath(Transform[] cutTransforms)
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
    /// Reparents the snake camera to the snake's root while keeping its world position, so it stays
    /// where it was and watches the snake move away instead of following. Scale is reset to 1 after
    /// reparenting, and the background tree camera is stopped as well.
    /// </summary>
    private void CameraNotFollowToDeath()
    {
        GameObject snakeCamera = transform.parent.transform.parent.GetComponent<SnakeParent>().GetSnakeCamera();
        Vector3 cameraPos = snakeCamera.transform.position;
        snakeCamera.transform.parent = transform.parent.transform.parent.transform;
        snakeCamera.transform.position = cameraPos;
        snakeCamera.transform.localScale = new Vector3(1, 1, 1);
        GameObject mTreeSignEnvironment = GameObject.Find("GameSceneBgTreeEnvironment");
        if (mTreeSignEnvironment != null)
        {
            mTreeSignEnvironment.GetComponent<GameSceneBgTreeEnvironment>().CameraStop();
        }
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes by callers affect FixedUpdate directly.
    /// </summary>
    public List<Transform> GetSpecialTrackPath()
    {
        return mSpecialTrackPath;
    }

    /// <summary>
    /// Finds the Transform's non-public rotationOrder property and GetLocalEulerAngles method by
    /// name and invokes the method with that order. If either member is not found, the result stays
    /// Vector3.zero, so callers then read 0 on every axis.
    /// </summary>
    private Vector3 GetInspectorRotatiomValue(GameObject go)
    {
        Vector3 angles = Vector3.zero;
        System.Type transformType = go.transform.GetType();
        PropertyInfo[] properties = transformType.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < properties.Length; i++)
        {
            if (properties[i].Name == "rotationOrder")
            {
                object rotationOrder = properties[i].GetValue(go.transform, null);
                MethodInfo[] methods = transformType.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic);
                for (int j = 0; j < methods.Length; j++)
                {
                    if (methods[j].Name == "GetLocalEulerAngles")
                    {
                        object value = methods[j].Invoke(go.transform, new object[] { rotationOrder });
                        angles = (Vector3)value;
                        break;
                    }
                }
                break;
            }
        }
        return angles;
    }

    public bool GetIsShowSnake()
    {
        return mIsShowSnake;
    }

    public int GetPathIndex()
    {
        return mPathIndex;
    }

    public void SetPathIndex(int aPathIndex)
    {
        mPathIndex = aPathIndex;
    }

    /// <summary>
    /// Public ending with the same sequence as the trigger deaths, but mPathIndex becomes 2 and the
    /// camera fades before the UI is hidden.
    /// </summary>
    public void SnakeDeath()
    {
        mTimer = 0;
        mIsMove = false;
        DDLog.Log("死亡");
        GetComponent<SphereCollider>().enabled = false;
        mPathIndex = 2;
        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
        if (mTrack.GetComponent<MapGroup>().forward != null)
        {
            mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
        }
        transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
        GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
        GameObject mTreeSignEnvironment = GameObject.Find("GameSceneBgTreeEnvironment");
        if (mTreeSignEnvironment != null)
        {
            mTreeSignEnvironment.GetComponent<GameSceneBgTreeEnvironment>().CameraStop();
        }
        SnakeDeathCameraEffect(0);
        transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);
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
            // The loaded-scene check runs now; only the push waits 1 s.
            _DDDelayExtention.DelayCall(this, 1.0f, () =>
            {
                DDLoadLevel.PushScene("Failed");
            });
        }
    }

    /// <summary>
    /// 上滑跳跃
    /// </summary>
    public void UpSlideFunction()
    {
        // Take-off state for this jump: flags raised, take-off index saved, step timer reset, link
        // flag cleared and the current group's end trigger turned off until landing. The take-off
        // position is kept for choosing the landing point later.
        GamePool.SpawnPlayAudio_跳(this);
        DDLog.Log("上滑");
        mIsSnakeJump = true;
        float aRotationX = GetInspectorRotatiomValue(transform.parent.gameObject).x;
        mIsSnakePlayAnimation = true;
        mIsUseJump = true;
        mBeginJumpPathIndex = mPathIndex;
        mTimer = 0;
        mIsTriggerStartbox = false;
        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(false);
        Vector3 aTempPos = transform.parent.transform.position;
        //判断角色此时的旋转角度是不是超过了50°或-50°，如果超过了就原地播放跳跃动画，如果没超过就沿抛物线跳到目标轨道（注意，50°和-50°是为了修补坡道的坡度使蛇角度变化小于50°，所以才设为50°和-50°）
        if ((aRotationX > 50 && aRotationX <= 180) || (aRotationX < -50 && aRotationX >= -180))
        {
            // Steep pitch, beyond 50 degrees either way within 180: the snake hops in place, 2
            // units up then back down in 0.25 s each, while movement continues underneath. On
            // landing the head collider and the forward start trigger come back, then one of three
            // happens: mTrack moves forward, the end trigger returns, or the link flag is
            // consumed.
            mIsJumpEnd = false;
            bool mIsChangeReferenceTrack = false;
            // Near the end of a group flagged for special treatment, within the last three
            // entries, the forward group's points are added at take-off so the path continues
            // during the hop. Example: with 20 entries, index 17 qualifies and 16 does not.
            if (mTrack.GetComponent<MapGroup>().forward != null && mTrack.GetComponent<MapGroup>().GetIsNeedSpecialTreatment() && mPathIndex >= (mSpecialTrackPath.Count - 3))
            {
                mIsChangeReferenceTrack = true;
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTrack.GetComponent<MapGroup>().forward.GetComponent<MapGroup>().pointArr);
                AddSpecialTrackPath(mTrack.GetComponent<MapGroup>().forward.GetComponent<MapGroup>().pointArr);
            }    
            mIsMove = true;
            transform.DOLocalMoveY(2, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DOLocalMoveY(0, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    if (GamePref.sInstance.mIsFirstPlay)
                    {
                        if (mIsShowGuide)
                        {
                            mIsShowGuide = false;
                            mFingerGuide.SetActive(false);
                            DOTween.Pause(200);
                        }
                    }
                    mIsJumpEnd = true;
                    GamePref.sInstance.mSlideType = GamePref.SlideType.None;
                    mIsSnakePlayAnimation = false;
                    mIsSnakeJump = false;
                    GetComponent<SphereCollider>().enabled = true;
                    if (mTrack.GetComponent<MapGroup>().forward != null)
                    {
                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                    }
                    if (mIsChangeReferenceTrack)
                    {
                        SetReferenceTrack(mTrack.GetComponent<MapGroup>().forward.gameObject);
                        mIsChangeReferenceTrack = false;
                    }
                    else if (!mIsTriggerStartbox)
                    {
                        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                    }
                    else
                    {
                        mIsTriggerStartbox = false;
                    }


                }).SetId(100);
            }).SetId(100);

        }
        else
        {
            // Normal pitch: the throwing preview is placed at the snake, turned by yaw only, and
            // movement stops. Its results are read inside a DelayCall of 0 rather than in this
            // call.
            transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.transform.localEulerAngles = new Vector3(0, transform.parent.rotation.eulerAngles.y, 0);
            transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(true);
            transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.transform.position = transform.parent.transform.position;
            mIsMove = false;
            _DDDelayExtention.DelayCall(this, 0, () =>
            {
                // When the preview reports under 999 points, its trigger object is the landing
                // candidate; otherwise the fail branch at the end runs.
                if (transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count < 999)
                {
                    Transform tempTarGet = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetTriggerGameObject();
                    transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
                    if (tempTarGet != null)
                    {
                        mIsJumpEnd = false;
                        // The trigger's great-grandparent is its MapGroup. A group in another
                        // region extends the map, calls SetMapKneck and adds its points; another
                        // group in the same region only adds points; the current group adds
                        // nothing.
                        MapGroup mTempMapGroup = tempTarGet.transform.parent.transform.parent.transform.parent.GetComponent<MapGroup>();
                        if (mTempMapGroup.transform.parent.gameObject != mTrack.transform.parent.gameObject)
                        {
                            transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().ExtandMap();
                            transform.parent.parent.GetComponent<SnakeParent>().SetMapKneck();
                            transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                            AddSpecialTrackPath(mTempMapGroup.pointArr);
                        }
                        else if (mTempMapGroup.gameObject != mTrack)
                        {
                            transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                            AddSpecialTrackPath(mTempMapGroup.pointArr);
                        }

                        // GetTargetTransform turns the trigger into a landing point close to 5
                        // units from take-off.
                        Transform aTarget = GetTargetTransform(aTempPos, mTempMapGroup.pointArr, tempTarGet);
                        transform.parent.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.DOMove(aTarget.position, 0.5f).SetEase(Ease.Linear).SetId(100);
                        // Snake and camera parent travel together for 0.5 s, the snake along an
                        // arc 2 units high. If the landing point is not in the list, none of the
                        // resume steps below run.
                        transform.parent.DOJump(aTarget.position, 2, 1, 0.5f).OnComplete(() =>
                        {
                            if (GamePref.sInstance.mIsFirstPlay)
                            {
                                if (mIsShowGuide)
                                {
                                    mIsShowGuide = false;
                                    mFingerGuide.SetActive(false);
                                    DOTween.Pause(200);
                                }
                            }

                            mIsSnakeJump = false;
                            if (mSpecialTrackPath.Contains(aTarget))
                            {

                                // mPathIndex is set one past the landing point so the next step
                                // starts from it. Example: landing at index 12 gives 13, a step
                                // from 12 to 13. A take-off index above that means the jump went
                                // back in the list, so the current group's points are cut from
                                // both lists before mTrack is rebound.
                                int aTargetIndex = mSpecialTrackPath.IndexOf(aTarget);
                                mPathIndex = aTargetIndex + 1;
                                if (mBeginJumpPathIndex > mPathIndex)
                                {
                                    transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                                    CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                                }
                                SetReferenceTrack(tempTarGet.transform.parent.transform.parent.transform.parent.gameObject);

                                GetComponent<SphereCollider>().enabled = true;
                                // AddSpeed recomputes the step speed from the current score at
                                // each landing.
                                AddSpeed();
                                mIsMove = true;
                                GamePref.sInstance.mSlideType = GamePref.SlideType.None;
                                mIsSnakePlayAnimation = false;
                                mIsJumpEnd = true;
                                if (!mIsTriggerStartbox)
                                {
                                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);

                                }
                                else
                                {
                                    mIsTriggerStartbox = false;
                                }
                                if (mTrack.GetComponent<MapGroup>().forward != null)
                                {
                                    mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                }
                            }
                        }).SetId(100).SetEase(Ease.Linear);

                    }
                    else//没到达
                    {
                        // No landing object: the camera stops following and the head collider goes
                        // off. With fewer than 16 preview points UpSlideToLate takes a second look
                        // from the current position; otherwise the snake arcs to preview point 15
                        // and the run ends, or the scene reloads during a first play.
                        CameraNotFollowToDeath();
                        GetComponent<SphereCollider>().enabled = false;

                        int aCount = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;
                        if (aCount < 16)
                        {
                            UpSlideToLate(transform.parent.transform.position);
                        }
                        else
                        {
                            Vector3 aVecc = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
                            transform.parent.DOJump(aVecc, 2, 1, 0.5f).OnComplete(() =>
                            {
                                if (GamePref.sInstance.mIsFirstPlay)
                                {
                                    GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                                    MapController.Instance.Func_加载场景之前调用();
                                    RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                                }
                                else
                                {
                                    DDLog.Log("死亡");
                                    mIsSnakeJump = false;
                                    mPathIndex = 2;

                                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                                    if (mTrack.GetComponent<MapGroup>().forward != null)
                                    {
                                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                    }
                                    transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                                    GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                                    transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                                    SnakeDeathCameraEffect(0);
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
                                }
                            }).SetId(100);
                        }

                    }
                }
                else
                {
                    // The same failure handling, used when the preview reports 999 or more points.
                    CameraNotFollowToDeath();
                    GetComponent<SphereCollider>().enabled = false;
                    int aCount = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;
                    if (aCount < 16)
                    {
                        UpSlideToLate(transform.parent.transform.position);
                    }
                    else
                    {
                        Vector3 aVecc = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
                        transform.parent.DOJump(aVecc, 2, 1, 0.5f).OnComplete(() =>
                        {
                            if (GamePref.sInstance.mIsFirstPlay)
                            {
                                GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                                MapController.Instance.Func_加载场景之前调用();
                                RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                            }
                            else
                            {
                                DDLog.Log("死亡");
                                mIsSnakeJump = false;
                                mPathIndex = 2;
                                mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                                if (mTrack.GetComponent<MapGroup>().forward != null)
                                {
                                    mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                }
                                transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                                GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                                transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                                SnakeDeathCameraEffect(0);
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
                            }
                        }).SetId(100);
                    }
                }
            });
        }
    }

    public void LeftSlideFunction()
    {

        // Unlike the up jump's hop, movement stops at take-off for every left slide. A steep pitch
        // jumps the head off to local (-5, 0, 5) and ends the run. Otherwise the preview is offset
        // 5 units left; with no entries in leftList the fail path runs directly.
        if (mIsCanJumpLeft)
        {
            
            DDLog.Log("左滑");
            GamePool.SpawnPlayAudio_跳(this);
            mIsSnakeJump = true;
            float aRotationX = GetInspectorRotatiomValue(transform.parent.gameObject).x;
            mIsSnakePlayAnimation = true;
            mIsUseJump = true;
            mBeginJumpPathIndex = mPathIndex;
            mTimer = 0;
            mIsMove = false;
            mIsTriggerStartbox = false;
            mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(false);
            Vector3 aTempPos = transform.parent.transform.position;
            //判断角色此时的旋转角度是不是达到了50°或-50°，如果达到了就向左跳出轨道死亡，如果没达到就沿抛物线跳到左侧轨道
            if ((aRotationX >= 50 && aRotationX <= 180) || (aRotationX <= -50 && aRotationX >= -180))
            {
                GetComponent<SphereCollider>().enabled = false;
                transform.DOLocalJump(new Vector3(-5, 0, 5), 2, 1, 0.5f).OnComplete(() =>
                {
                    if (GamePref.sInstance.mIsFirstPlay)
                    {
                        GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                        MapController.Instance.Func_加载场景之前调用();
                        RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                    }
                    else
                    {
                        DDLog.Log("死亡");
                        mIsSnakeJump = false;
                        mPathIndex = 2;

                        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                        if (mTrack.GetComponent<MapGroup>().forward != null)
                        {
                            mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                        }
                        transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                        GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                        transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                        SnakeDeathCameraEffect(0);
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
                    }
                }).SetId(100);
            }
            else
            {
                transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.transform.localEulerAngles = new Vector3(0, transform.parent.rotation.eulerAngles.y, 0);
                transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(true);
                transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.transform.position = transform.parent.transform.position;
                if (mTrack.GetComponent<MapGroup>().leftList.Count > 0)
                {
                    transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(-5, 0, 0);
                    _DDDelayExtention.DelayCall(this, 0, () =>
                    {
                        if (transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count < 999)
                        {
                            Transform tempTarGet = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetTriggerGameObject();
                            transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
                            // The preview offset is reset to zero once read, so the next jump
                            // starts from a centred preview.
                            transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);
                            if (tempTarGet != null)
                            {
                                MapGroup mTempMapGroup = tempTarGet.transform.parent.transform.parent.transform.parent.GetComponent<MapGroup>();
                                if (mTempMapGroup.transform.parent.gameObject != mTrack.transform.parent.gameObject)
                                {
                                    transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().ExtandMap();
                                    transform.parent.parent.GetComponent<SnakeParent>().SetMapKneck();
                                    transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                                    AddSpecialTrackPath(mTempMapGroup.pointArr);
                                }
                                else if (mTempMapGroup.gameObject != mTrack)
                                {
                                    transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                                    AddSpecialTrackPath(mTempMapGroup.pointArr);
                                }
                                Transform aTarget = GetTargetTransform(aTempPos, mTempMapGroup.pointArr, tempTarGet);

                                transform.parent.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.DOMove(aTarget.position, 0.5f).SetEase(Ease.Linear).SetId(100);
                                transform.parent.DOJump(aTarget.position, 2, 1, 0.5f).OnComplete(() =>
                                {
                                    // A first-play landing freezes time and lets image 1 take
                                    // raycasts; if the guide is showing, it reappears at a new
                                    // spot with a one-shot pulse that ignores timeScale.
                                    if (GamePref.sInstance.mIsFirstPlay)
                                    {
                                        Time.timeScale = 0;
                                        transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject()[1].GetComponent<Image>().raycastTarget = true;
                                        if (mIsShowGuide)
                                        {
                                            DOTween.Pause(200);
                                            mFingerGuide.SetActive(false);
                                            if (GamePref.sInstance.mHaveAds)
                                            {
                                                mFingerGuide.transform.localPosition = new Vector3(-136, -133, 0);
                                            }
                                            else
                                            {
                                                mFingerGuide.transform.localPosition = new Vector3(-136, -277, 0);
                                            }
                                            mFingerGuide.transform.localScale = new Vector3(1, 1, 1);
                                            mFingerGuide.SetActive(true);
                                            mFingerGuide.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetUpdate(true);
                                        }
                                    }
                                    mIsSnakeJump = false;
                                    if (mSpecialTrackPath.Contains(aTarget))
                                    {

                                        int aTargetIndex = mSpecialTrackPath.IndexOf(aTarget);
                                        mPathIndex = aTargetIndex + 1;
                                        if (mBeginJumpPathIndex > mPathIndex)
                                        {
                                            transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                                            CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                                        }
                                        SetReferenceTrack(tempTarGet.transform.parent.transform.parent.transform.parent.gameObject);

                                        AddSpeed();
                                        mIsMove = true;
                                        GamePref.sInstance.mSlideType = GamePref.SlideType.None;
                                        mIsSnakePlayAnimation = false;
                                        if (!mIsTriggerStartbox)
                                        {
                                            mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);

                                        }
                                        else
                                        {
                                            mIsTriggerStartbox = false;
                                        }
                                        if (mTrack.GetComponent<MapGroup>().forward != null)
                                        {
                                            mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                        }
                                    }
                                }).SetId(100);

                            }
                            else//没到达
                            {
                                CameraNotFollowToDeath();
                                GetComponent<SphereCollider>().enabled = false;
                                int aCount = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;
                                if (aCount < 16)
                                {
                                    LeftSlideToLate(transform.parent.transform.position);
                                }
                                else
                                {
                                    Vector3 aVecc = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
                                    transform.parent.DOJump(aVecc, 2, 1, 0.5f).OnComplete(() =>
                                    {
                                        if (GamePref.sInstance.mIsFirstPlay)
                                        {
                                            GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                                            MapController.Instance.Func_加载场景之前调用();
                                            RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                                        }
                                        else
                                        {
                                            DDLog.Log("死亡");
                                            mIsSnakeJump = false;
                                            mPathIndex = 2;
                                            transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                                            GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                                            transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                                            SnakeDeathCameraEffect(0);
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
                                        }
                                    }).SetId(100);
                                }
                            }
                        }
                        else
                        {
                            CameraNotFollowToDeath();
                            GetComponent<SphereCollider>().enabled = false;
                            int aCount = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;
                            if (aCount < 16)
                            {
                                LeftSlideToLate(transform.parent.transform.position);
                            }
                            else
                            {
                                Vector3 aVecc = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
                                transform.parent.DOJump(aVecc, 2, 1, 0.5f).OnComplete(() =>
                                {
                                    if (GamePref.sInstance.mIsFirstPlay)
                                    {
                                        GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                                        MapController.Instance.Func_加载场景之前调用();
                                        RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                                    }
                                    else
                                    {
                                        // The preview is hidden and recentred before the ending
                                        // runs.
                                        transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
                                        transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);

                                        DDLog.Log("死亡");
                                        mIsSnakeJump = false;
                                        mPathIndex = 2;
                                        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                                        if (mTrack.GetComponent<MapGroup>().forward != null)
                                        {
                                            mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                        }
                                        transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                                        GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                                        transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                                        SnakeDeathCameraEffect(0);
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
                                    }
                                }).SetId(100);
                            }
                        }
                    });
                }
                else
                {
                    // With leftList empty the camera stops following at once, and the preview is
                    // still offset left to find where the fall lands.
                    CameraNotFollowToDeath();
                    GetComponent<SphereCollider>().enabled = false;
                    transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(-5, 0, 0);
                    _DDDelayExtention.DelayCall(this, 0, () =>
                    {
                        int aCount = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;
                        if (aCount < 16)
                        {
                            LeftSlideToLate(transform.parent.transform.position);
                        }
                        else
                        {
                            Vector3 aVecc = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
                            transform.parent.DOJump(aVecc, 2, 1, 0.5f).OnComplete(() =>
                            {
                                if (GamePref.sInstance.mIsFirstPlay)
                                {
                                    GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                                    MapController.Instance.Func_加载场景之前调用();
                                    RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                                }
                                else
                                {
                                    transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
                                    transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);

                                    DDLog.Log("死亡");
                                    mIsSnakeJump = false;
                                    mPathIndex = 2;
                                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                                    if (mTrack.GetComponent<MapGroup>().forward != null)
                                    {
                                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                    }
                                    transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                                    GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                                    transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                                    SnakeDeathCameraEffect(0);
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
                                }
                            });
                        }
                    });
                }
            }
        }
        else
        {
            GamePref.sInstance.mSlideType = GamePref.SlideType.None;
        }

    }

    public void RightSlideFunction()
    {
        // Mirrors LeftSlideFunction with offsets of +5 and rightList; a first-play landing here
        // only hides the guide.
        if (mIsCanJumpRight)
        {
            
            DDLog.Log("右滑");
            GamePool.SpawnPlayAudio_跳(this);
            mIsSnakeJump = true;
            float aRotationX = GetInspectorRotatiomValue(transform.parent.gameObject).x;
            mIsSnakePlayAnimation = true;
            mIsUseJump = true;
            mBeginJumpPathIndex = mPathIndex;
            mTimer = 0;
            mIsMove = false;
            mIsTriggerStartbox = false;
            mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(false);
            Vector3 aTempPos = transform.parent.transform.position;
            //判断角色此时的旋转角度是不是达到了50°或-50°，如果达到了就向右跳出轨道死亡，如果没达到就沿抛物线跳到右侧轨道
            if ((aRotationX >= 50 && aRotationX <= 180) || (aRotationX <= -50 && aRotationX >= -180))
            {
                GetComponent<SphereCollider>().enabled = false;
                transform.DOLocalJump(new Vector3(5, 0, 5), 2, 1, 0.5f).OnComplete(() =>
                {
                    if (GamePref.sInstance.mIsFirstPlay)
                    {
                        GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                        MapController.Instance.Func_加载场景之前调用();
                        RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                    }
                    else
                    {
                        DDLog.Log("死亡");
                        mIsSnakeJump = false;
                        mPathIndex = 2;

                        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                        if (mTrack.GetComponent<MapGroup>().forward != null)
                        {
                            mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                        }
                        transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                        GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                        transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                        SnakeDeathCameraEffect(0);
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
                    }
                });
            }
            else
            {
                transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.transform.localEulerAngles = new Vector3(0, transform.parent.rotation.eulerAngles.y, 0);
                transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(true);
                transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.transform.position = transform.parent.transform.position;
                if (mTrack.GetComponent<MapGroup>().rightList.Count > 0)
                {
                    transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(5, 0, 0);
                    _DDDelayExtention.DelayCall(this, 0, () =>
                    {
                        if (transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count < 999)
                        {
                            Transform tempTarGet = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetTriggerGameObject();
                            transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
                            transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);
                            if (tempTarGet != null)
                            {
                                MapGroup mTempMapGroup = tempTarGet.transform.parent.transform.parent.transform.parent.GetComponent<MapGroup>();
                                if (mTempMapGroup.transform.parent.gameObject != mTrack.transform.parent.gameObject)
                                {
                                    transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().ExtandMap();
                                    transform.parent.parent.GetComponent<SnakeParent>().SetMapKneck();
                                    transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                                    AddSpecialTrackPath(mTempMapGroup.pointArr);
                                }
                                else if (mTempMapGroup.gameObject != mTrack)
                                {
                                    transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                                    AddSpecialTrackPath(mTempMapGroup.pointArr);
                                }
                                Transform aTarget = GetTargetTransform(aTempPos, mTempMapGroup.pointArr, tempTarGet);

                                transform.parent.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.DOMove(aTarget.position, 0.5f).SetEase(Ease.Linear).SetId(100);
                                transform.parent.DOJump(aTarget.position, 2, 1, 0.5f).OnComplete(() =>
                                {
                                    if (GamePref.sInstance.mIsFirstPlay)
                                    {
                                        if (mIsShowGuide)
                                        {
                                            mIsShowGuide = false;
                                            mFingerGuide.SetActive(false);
                                            DOTween.Pause(200);
                                        }
                                    }

                                    mIsSnakeJump = false;
                                    if (mSpecialTrackPath.Contains(aTarget))
                                    {

                                        int aTargetIndex = mSpecialTrackPath.IndexOf(aTarget);
                                        mPathIndex = aTargetIndex + 1;
                                        if (mBeginJumpPathIndex > mPathIndex)
                                        {
                                            transform.parent.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                                            CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                                        }
                                        SetReferenceTrack(tempTarGet.transform.parent.transform.parent.transform.parent.gameObject);

                                        AddSpeed();
                                        mIsMove = true;
                                        GamePref.sInstance.mSlideType = GamePref.SlideType.None;
                                        mIsSnakePlayAnimation = false;
                                        if (!mIsTriggerStartbox)
                                        {
                                            mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);

                                        }
                                        else
                                        {
                                            mIsTriggerStartbox = false;
                                        }
                                        if (mTrack.GetComponent<MapGroup>().forward != null)
                                        {
                                            mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                        }
                                    }
                                }).SetId(100);

                            }
                            else//没到达
                            {
                                CameraNotFollowToDeath();
                                GetComponent<SphereCollider>().enabled = false;
                                int aCount = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;
                                if (aCount < 16)
                                {
                                    RightSlideToLate(transform.parent.transform.position);
                                }
                                else
                                {
                                    Vector3 aVecc = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
                                    transform.parent.DOJump(aVecc, 2, 1, 0.5f).OnComplete(() =>
                                    {
                                        if (GamePref.sInstance.mIsFirstPlay)
                                        {
                                            GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                                            MapController.Instance.Func_加载场景之前调用();
                                            RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                                        }
                                        else
                                        {
                                            DDLog.Log("死亡");
                                            mIsSnakeJump = false;
                                            mPathIndex = 2;
                                            mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                                            if (mTrack.GetComponent<MapGroup>().forward != null)
                                            {
                                                mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                            }
                                            transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                                            GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                                            transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                                            SnakeDeathCameraEffect(0);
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
                                        }
                                    });
                                }
                            }
                        }
                        else
                        {
                            CameraNotFollowToDeath();
                            GetComponent<SphereCollider>().enabled = false;
                            int aCount = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;
                            if (aCount < 16)
                            {
                                RightSlideToLate(transform.parent.transform.position);
                            }
                            else
                            {
                                Vector3 aVecc = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
                                transform.parent.DOJump(aVecc, 2, 1, 0.5f).OnComplete(() =>
                                {
                                    if (GamePref.sInstance.mIsFirstPlay)
                                    {
                                        GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                                        MapController.Instance.Func_加载场景之前调用();
                                        RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                                    }
                                    else
                                    {
                                        transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
                                        transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);

                                        DDLog.Log("死亡");
                                        mIsSnakeJump = false;
                                        mPathIndex = 2;
                                        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                                        if (mTrack.GetComponent<MapGroup>().forward != null)
                                        {
                                            mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                        }
                                        transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                                        GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                                        transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                                        SnakeDeathCameraEffect(0);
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
                                    }
                                }).SetId(100);
                            }
                        }
                    });
                }
                else
                {
                    CameraNotFollowToDeath();
                    GetComponent<SphereCollider>().enabled = false;
                    transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(5, 0, 0);
                    _DDDelayExtention.DelayCall(this, 0, () =>
                    {
                        int aCount = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3().Count;
                        if (aCount < 16)
                        {
                            RightSlideToLate(transform.parent.transform.position);
                        }
                        else
                        {
                            Vector3 aVecc = transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetV3()[15];
                            transform.parent.DOJump(aVecc, 2, 1, 0.5f).OnComplete(() =>
                            {
                                if (GamePref.sInstance.mIsFirstPlay)
                                {
                                    GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
                                    MapController.Instance.Func_加载场景之前调用();
                                    RENLAVO.DDLoadLevel.LoadRoot("Game 1");
                                }
                                else
                                {
                                    transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
                                    transform.parent.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);

                                    DDLog.Log("死亡");
                                    mIsSnakeJump = false;
                                    mPathIndex = 2;
                                    mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                                    if (mTrack.GetComponent<MapGroup>().forward != null)
                                    {
                                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                                    }
                                    transform.parent.parent.GetComponent<SnakeParent>().CutAllSnakeBody();
                                    GamePref.sInstance.mGameState = GamePref.GameState.GameOver;
                                    transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().SetActive(false);

                                    SnakeDeathCameraEffect(0);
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
                                }
                            }).SetId(100);
                        }
                    });
                }
            }
        }
        else
        {
            GamePref.sInstance.mSlideType = GamePref.SlideType.None;
        }
    }


    /// <summary>
    /// Prefers the trigger when its distance from take-off lies within 2 of 5, that is 3 to 7
    /// units. Otherwise it scans the group's points from last to first and takes the first in that
    /// band, and if none qualifies the trigger is used anyway. Example: trigger 9 away, last point
    /// 8 away, next point 6.5 away: the 6.5 point is chosen.
    /// </summary>
    public Transform GetTargetTransform(Vector3 tempPos, Transform[] transforms, Transform tempTransform)
    {
        Transform aTarget = null;
        if (Mathf.Abs(Vector3.Distance(tempPos, tempTransform.position) - 5) <= 2)
        {
            aTarget = tempTransform;
        }
        else
        {
            for (int i = transforms.Length - 1; i >= 0; i--)
            {
                if (Mathf.Abs(Vector3.Distance(tempPos, transforms[i].position) - 5) <= 2)
                {
                    aTarget = transforms[i];
                    break;
                }
            }
        }
        if (aTarget == null)
        {
            aTarget = tempTransform;
        }
        return aTarget;
    }
    /// <summary>
    /// Step speed grows 0.1 per 20 score from a base of 7. Example: score 200 gives 8, a step of
    /// 0.125 s, and mAddScoreTime 0.5/(8/5) = 0.3125.
    /// </summary>
    private void AddSpeed()
    {
        GamePref.sInstance.mSnakeMoveSpeed = 7 + 0.1f * (GamePref.sInstance.mNowScore / 20);
        GamePref.sInstance.mSnakeMoveTime = 1 / GamePref.sInstance.mSnakeMoveSpeed;
        GamePref.sInstance.mAddScoreTime = 0.5f / (GamePref.sInstance.mSnakeMoveSpeed / 5f);

    }
    /// <summary>
    /// 角色进入一个新的轨迹段时需要重置的 每个时间段的时间计时器
    /// </summary>
    /// <param name="aValue">当前每个时间段的时间计时器的数值</param>
    public void SetTimer(float aValue)
    {
        mTimer = aValue;
    }
    /// <summary>
    /// Tweens the snake camera's saturation to the given value over 0.5 s; each call in this class
    /// passes 0.
    /// </summary>
    public void SnakeDeathCameraEffect(float saturation)
    {
        GameObject snakeCamera = transform.parent.parent.GetComponent<SnakeParent>().GetSnakeCamera();
        DOTween.To(() => { return snakeCamera.GetComponent<ColorAdjustEffect>().saturation; }, x => { snakeCamera.GetComponent<ColorAdjustEffect>().saturation = x; }, saturation, 0.5f);
    }
    /// <summary>
    /// Resets alpha to 1, then fades between opaque and transparent every second, until hidden.
    /// </summary>
    public void ShowGameSceneDuanTipe()
    {
        mGameSceneDuanTipe.SetActive(true);
        mGameSceneDuanTipe.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        // The tween id is the tip object itself, which is how HideGameSceneDuanTipe kills it.
        mGameSceneDuanTipe.GetComponent<Renderer>().material.DOColor(new Color(1, 1, 1, 0), 1.0f).SetLoops(-1, LoopType.Yoyo).SetId(mGameSceneDuanTipe);
    }
    /// <summary>
    /// The blink is stopped and alpha reset to opaque before hiding, so a later show starts from
    /// the same state.
    /// </summary>
    public void HideGameSceneDuanTipe()
    {
        DOTween.Kill(mGameSceneDuanTipe);
        mGameSceneDuanTipe.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        mGameSceneDuanTipe.SetActive(false);
    }

    /// <summary>
    /// Second look after a failed preview: re-reads the trigger and, if one exists now, runs the
    /// same landing as the up jump, measuring from the position passed in. If there is still none,
    /// nothing more is done here.
    /// </summary>
    private void UpSlideToLate(Vector3 aTempPos)
    {
        Transform tempTarGet = transform.parent.transform.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetTriggerGameObject();
        transform.parent.transform.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
        if (tempTarGet != null)
        {
            mIsJumpEnd = false;
            MapGroup mTempMapGroup = tempTarGet.transform.parent.transform.parent.transform.parent.GetComponent<MapGroup>();
            if (mTempMapGroup.transform.parent.gameObject != mTrack.transform.parent.gameObject)
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().ExtandMap();
                transform.parent.transform.parent.GetComponent<SnakeParent>().SetMapKneck();
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                AddSpecialTrackPath(mTempMapGroup.pointArr);
            }
            else if (mTempMapGroup.gameObject != mTrack)
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                AddSpecialTrackPath(mTempMapGroup.pointArr);
            }
            Transform aTarget = GetTargetTransform(aTempPos, mTempMapGroup.pointArr, tempTarGet);
            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.DOMove(aTarget.position, 0.5f).SetId(100).SetEase(Ease.Linear);
            transform.parent.DOJump(aTarget.position, 2, 1, 0.5f).OnComplete(() =>
            {
                if (GamePref.sInstance.mIsFirstPlay && mIsShowGuide)
                {
                    mIsShowGuide = false;
                    DOTween.Pause(200);
                    mFingerGuide.SetActive(false);
                }
                mIsSnakeJump = false;
                if (mSpecialTrackPath.Contains(aTarget))
                {
                    int aTargetIndex = mSpecialTrackPath.IndexOf(aTarget);
                    mPathIndex = aTargetIndex + 1;
                    if (mBeginJumpPathIndex > mPathIndex)
                    {
                        transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                        CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                    }
                    SetReferenceTrack(tempTarGet.transform.parent.transform.parent.transform.parent.gameObject);
                    GetComponent<SphereCollider>().enabled = true;
                    AddSpeed();
                    mIsMove = true;
                    GamePref.sInstance.mSlideType = GamePref.SlideType.None;
                    mIsSnakePlayAnimation = false;
                    mIsJumpEnd = true;
                    if (!mIsTriggerStartbox)
                    {
                        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                    }
                    else
                    {
                        mIsTriggerStartbox = false;
                    }
                    if (mTrack.GetComponent<MapGroup>().forward != null)
                    {
                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                    }
                }
            }).SetId(100).SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// Left version of the second look: it also recentres the preview, and a first-play landing
    /// freezes time for the tilt hint as in LeftSlideFunction.
    /// </summary>
    private void LeftSlideToLate(Vector3 aTempPos)
    {
        Transform tempTarGet = transform.parent.transform.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetTriggerGameObject();
        transform.parent.transform.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
        transform.parent.transform.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);
        if (tempTarGet != null)
        {
            MapGroup mTempMapGroup = tempTarGet.transform.parent.transform.parent.transform.parent.GetComponent<MapGroup>();
            if (mTempMapGroup.transform.parent.gameObject != mTrack.transform.parent.gameObject)
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().ExtandMap();
                transform.parent.transform.parent.GetComponent<SnakeParent>().SetMapKneck();
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                AddSpecialTrackPath(mTempMapGroup.pointArr);
            }
            else if (mTempMapGroup.gameObject != mTrack)
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                AddSpecialTrackPath(mTempMapGroup.pointArr);
            }
            Transform aTarget = GetTargetTransform(aTempPos, mTempMapGroup.pointArr, tempTarGet);
            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.DOMove(aTarget.position, 0.5f).SetId(100).SetEase(Ease.Linear);
            transform.parent.DOJump(aTarget.position, 2, 1, 0.5f).OnComplete(() =>
            {
                if (GamePref.sInstance.mIsFirstPlay)
                {
                    Time.timeScale = 0;
                    transform.parent.parent.GetComponent<SnakeParent>().GetGameSceneAI().GetComponent<GameSceneAI>().GetGameSceneTestGameObject()[1].GetComponent<Image>().raycastTarget = true;
                    if (mIsShowGuide)
                    {
                        DOTween.Pause(200);
                        mFingerGuide.SetActive(false);
                        if (GamePref.sInstance.mHaveAds)
                        {
                            mFingerGuide.transform.localPosition = new Vector3(-136, -133, 0);
                        }
                        else
                        {
                            mFingerGuide.transform.localPosition = new Vector3(-136, -277, 0);
                        }
                        mFingerGuide.transform.localScale = new Vector3(1, 1, 1);
                        mFingerGuide.SetActive(true);
                        mFingerGuide.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetUpdate(true);
                    }
                }
                mIsSnakeJump = false;
                if (mSpecialTrackPath.Contains(aTarget))
                {
                    int aTargetIndex = mSpecialTrackPath.IndexOf(aTarget);
                    mPathIndex = aTargetIndex + 1;
                    if (mBeginJumpPathIndex > mPathIndex)
                    {
                        transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                        CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                    }
                    SetReferenceTrack(tempTarGet.transform.parent.transform.parent.transform.parent.gameObject);
                    AddSpeed();
                    mIsMove = true;
                    GamePref.sInstance.mSlideType = GamePref.SlideType.None;
                    mIsSnakePlayAnimation = false;
                    if (!mIsTriggerStartbox)
                    {
                        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                    }
                    else
                    {
                        mIsTriggerStartbox = false;
                    }
                    if (mTrack.GetComponent<MapGroup>().forward != null)
                    {
                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                    }
                }
            }).SetId(100);
        }
    }

    /// <summary>
    /// Right version of the second look: it recentres the preview, and a first-play landing only
    /// hides the guide.
    /// </summary>
    private void RightSlideToLate(Vector3 aTempPos)
    {
        Transform tempTarGet = transform.parent.transform.parent.GetComponent<SnakeParent>().GetThrowingObjects().GetComponent<LineCtrl>().GetTriggerGameObject();
        transform.parent.transform.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.parent.gameObject.SetActive(false);
        transform.parent.transform.parent.GetComponent<SnakeParent>().GetThrowingObjects().transform.localPosition = new Vector3(0, 0, 0);
        if (tempTarGet != null)
        {
            MapGroup mTempMapGroup = tempTarGet.transform.parent.transform.parent.transform.parent.GetComponent<MapGroup>();
            if (mTempMapGroup.transform.parent.gameObject != mTrack.transform.parent.gameObject)
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().ExtandMap();
                transform.parent.transform.parent.GetComponent<SnakeParent>().SetMapKneck();
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                AddSpecialTrackPath(mTempMapGroup.pointArr);
            }
            else if (mTempMapGroup.gameObject != mTrack)
            {
                transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().AddSpecialTrackPath(mTempMapGroup.pointArr);
                AddSpecialTrackPath(mTempMapGroup.pointArr);
            }
            Transform aTarget = GetTargetTransform(aTempPos, mTempMapGroup.pointArr, tempTarGet);
            transform.parent.transform.parent.GetComponent<SnakeParent>().GetCamerParentGameObject().transform.DOMove(aTarget.position, 0.5f).SetId(100).SetEase(Ease.Linear);
            transform.parent.DOJump(aTarget.position, 2, 1, 0.5f).OnComplete(() =>
            {
                if (GamePref.sInstance.mIsFirstPlay && mIsShowGuide)
                {
                    mIsShowGuide = false;
                    DOTween.Pause(200);
                    mFingerGuide.SetActive(false);
                }
                mIsSnakeJump = false;
                if (mSpecialTrackPath.Contains(aTarget))
                {
                    int aTargetIndex = mSpecialTrackPath.IndexOf(aTarget);
                    mPathIndex = aTargetIndex + 1;
                    if (mBeginJumpPathIndex > mPathIndex)
                    {
                        transform.parent.transform.parent.GetComponent<SnakeParent>().GetTrackParent().GetComponent<MapController>().CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                        CutSpecialTrackPath(mTrack.GetComponent<MapGroup>().pointArr);
                    }
                    SetReferenceTrack(tempTarGet.transform.parent.transform.parent.transform.parent.gameObject);
                    AddSpeed();
                    mIsMove = true;
                    GamePref.sInstance.mSlideType = GamePref.SlideType.None;
                    mIsSnakePlayAnimation = false;
                    if (!mIsTriggerStartbox)
                    {
                        mTrack.GetComponent<MapGroup>().GetPositionEndTrigger().SetActive(true);
                    }
                    else
                    {
                        mIsTriggerStartbox = false;
                    }
                    if (mTrack.GetComponent<MapGroup>().forward != null)
                    {
                        mTrack.GetComponent<MapGroup>().forward.GetPositionStartTrigger().SetActive(true);
                    }
                }
            }).SetId(100);
        }
    }
    
}
