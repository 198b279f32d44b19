using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game UI: it starts the run on a key press, takes the player's moves while its input images take input,
/// counts the score, and shows the oil gauge and tip.
/// </summary>
public class GameSceneAI : MonoBehaviour
{
    public GameObject mFingerGuide;
    public GameObject mUIParent;
    public GameObject mOilTipe;
    /// <summary>
    /// The five input images: [0] swipe up, [1] left tilt, [2] right tilt, [3] swipe left, [4] swipe right.
    /// </summary>
    public GameObject[] mGameSceneTestGameObject;
    public Image mOilDrumFrontGround;
    /// <summary>
    /// The snake that the moves go to; none in the keyboard runner's scene.
    /// </summary>
    public SnakeController mSnake;
    private float mScoreTimer;

    /// <summary>
    /// Every run starts waiting for a key; in the first play the guide opens the input images one by one.
    /// </summary>
    void Start()
    {
        GamePref.sInstance.mGameState = GamePref.GameState.StartGame;
        for (int i = 0; i < mGameSceneTestGameObject.Length; i++)
        {
            mGameSceneTestGameObject[i].GetComponent<Image>().raycastTarget = !GamePref.sInstance.mIsFirstPlay;
        }

        ShowGameSceneOilDrumFrontGround();
    }

    void Update()
    {
        if (GamePref.sInstance.mGameState == GamePref.GameState.StartGame)
        {
            if (Input.anyKeyDown)
            {
                GamePref.sInstance.mGameState = GamePref.GameState.PlayGame;
                if (mSnake != null)
                    mSnake.SetIsMove(true);
            }

            return;
        }

        if (GamePref.sInstance.mGameState != GamePref.GameState.PlayGame)
            return;

        mScoreTimer += Time.deltaTime;
        while (mScoreTimer >= GamePref.sInstance.mAddScoreTime)
        {
            mScoreTimer -= GamePref.sInstance.mAddScoreTime;
            GamePref.sInstance.mNowScore++;
        }

        if (mSnake == null || GamePref.sInstance.mSlideType != GamePref.SlideType.None)
            return;

        if (TakeSlide(KeyCode.UpArrow, 0))
            mSnake.UpSlideFunction();
        else if (TakeSlide(KeyCode.J, 3))
            mSnake.LeftSlideFunction();
        else if (TakeSlide(KeyCode.L, 4))
            mSnake.RightSlideFunction();
        else if ((Input.GetKey(KeyCode.LeftArrow) && IsTakingInput(1)) || (Input.GetKey(KeyCode.RightArrow) && IsTakingInput(2)))
        {
            mSnake.mIsTiltClick = true;
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// True when aKey was pressed and image aIndex takes input: the move is taken, the game runs again, and in the
    /// first play that image closes until the guide opens it again.
    /// </summary>
    private bool TakeSlide(KeyCode aKey, int aIndex)
    {
        if (!Input.GetKeyDown(aKey) || !IsTakingInput(aIndex))
            return false;

        GamePref.sInstance.mSlideType = GamePref.SlideType.SlideState;
        Time.timeScale = 1;
        if (GamePref.sInstance.mIsFirstPlay)
            mGameSceneTestGameObject[aIndex].GetComponent<Image>().raycastTarget = false;

        return true;
    }

    private bool IsTakingInput(int aIndex)
    {
        return mGameSceneTestGameObject[aIndex].GetComponent<Image>().raycastTarget;
    }

    public GameObject GetFingerGuide()
    {
        return mFingerGuide;
    }

    public GameObject GetUIParent()
    {
        return mUIParent;
    }

    public GameObject[] GetGameSceneTestGameObject()
    {
        return mGameSceneTestGameObject;
    }

    /// <summary>
    /// Shows the tip that the oil runs low.
    /// </summary>
    public void ShowOilTipe()
    {
        mOilTipe.SetActive(true);
    }

    /// <summary>
    /// The oil gauge follows the oil left.
    /// </summary>
    public void ShowGameSceneOilDrumFrontGround()
    {
        mOilDrumFrontGround.fillAmount = GamePref.sInstance.mOilMassNumber / 100;
    }
}
