/*
 * Holds game settings and session state behind a lazily created singleton. Each persisted
 * property's accessors use reflection to read their own method name, strip the get_ or set_ prefix
 * and use what is left, the property name, as the PlayerPrefs key. Reads fall back to a static
 * default while the key is missing. Writes store the value and call Save, which batches disk
 * flushes through a named DDDelay call. Per-run values are plain auto-properties that only the
 * constructor resets.
 */
using UnityEngine;
using RENLAVO;
using System.Reflection;

public class GamePref
{
    public const double CONST_MINUTE_PER_ENERGY_恢复一能量需多少分钟 = 5.0d;

    public enum GameState
    {
        None,
        StartGame,
        PlayGame,
        PauseGame,
        GameOver
    }

    public enum SlideType
    {
        None,
        SlideState
    }

    #region Method
    /// <summary>
    /// The constructor is private, so sInstance is the only way in. Outside play mode the runtime
    /// fields keep their type defaults (None, 0, false), and only Init runs.
    /// </summary>
    private GamePref()
    {
        if (Application.isPlaying == true)
        {
            mGameState = GameState.None;
            mSlideType = SlideType.None;
            mOilMassNumber = 100;
            mNowScore = 0;
            mIsPlayAudio = true;
            mResurrectionCoinCount = 20;
            mSnakeBodyCount = 1;

            mIsHaveSpeedBuffFun = false;
            mSpecialTrackPathIndex = 0;


            mIsLeftTiltButtonClick = false;
            mIsRightTiltButtonClick = false;

            mDuanIndex = -1;
            mIsAddSpeed = false;
            // Interval and speed are paired: 1/7 s is about 0.143 s, the reciprocal of speed 7.
            // Nothing here links the two, so changing one leaves the other as it is.
            mSnakeMoveTime = 1.0f / 7.0f;
            mSnakeMoveSpeed = 7.0f;
            mAddScoreTime = 0.5f;
            mHaveDeath = false;
            mHaveShowOilTipe = false;
        }


        Init();
    }

    private static GamePref _pref;

    /// <summary>
    /// The first access builds the instance, which runs the constructor's runtime reset. Later
    /// accesses return that same object, so the reset does not repeat.
    /// </summary>
    public static GamePref sInstance
    {
        get
        {
            if (_pref == null)
            {
                _pref = new GamePref();
            }

            return _pref;
        }
    }

    #region Init
        internal void Init()
        {
        }
    #endregion

    #endregion



    #region propertys

    /// <summary>
    /// Static fields like this are only fallbacks: once a key has been saved, changing the default
    /// here has no effect on that device.
    /// </summary>
    private static int _JK金块 = 100;
    public int JK金块
    {
        get
        {
            // Inside the getter the method name is get_JK金块, so Substring(4) gives the key JK金块.
            // Renaming the property therefore changes the key, and values saved under the old name
            // are no longer read.
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetIntDefault(key, _JK金块);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetInt(key, value);
            // The event is sent after the value is stored, so a listener that reads JK金块 back gets
            // the new value.
            DDEvent.SendEvent(GameEventType.JK_金块值变更消息,value);
        }
    }

    private static int _YB银币 = 200;
    public int YB银币
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetIntDefault(key, _YB银币);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetInt(key, value);
            DDEvent.SendEvent(GameEventType.YB_银币值变更消息, value);
        }
    }
    

    /// <summary>
    /// MaxLevel and the level properties below are persisted but send no event when they change.
    /// </summary>
    private static int _MaxLevel = 100;
    public int MaxLevel
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetIntDefault(key, _MaxLevel);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetInt(key, value);
        }
    }
    
    private static int _MaxOpenedLevel = 1;
    public int MaxOpenedLevel
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetIntDefault(key, _MaxOpenedLevel);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetInt(key, value);
        }
    }
    
    private static int _CurrentLevel = 1;
    public int CurrentLevel
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetIntDefault(key, _CurrentLevel);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetInt(key, value);
        }
    }



    private static bool _WeekSubscription;
    public bool WeekSubscription
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetBoolDefault(key, _WeekSubscription);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetBool(key, value);
        }
    }


    /// <summary>
    /// This is public because GameGlobalInit writes it at load. It only decides the value returned
    /// before mIsShowChinese has ever been set.
    /// </summary>
    public static bool _mIsShowChinese;
    public bool mIsShowChinese
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetBoolDefault(key, _mIsShowChinese);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetBool(key, value);
        }
    }


    private static int _mCoinCount;
    public int mCoinCount
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetIntDefault(key, _mCoinCount);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetInt(key, value);
        }
    }

    public static int _mBestScore;
    public int mBestScore
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetIntDefault(key, _mBestScore);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetInt(key, value);
        }
    }

    private static bool _mHaveAds;
    public bool mHaveAds
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetBoolDefault(key, _mHaveAds);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetBool(key, value);
        }
    }

    /// <summary>
    /// The default is true, so a device with no saved mIsFirstPlay key reads as a first play.
    /// </summary>
    public static bool _mIsFirstPlay = true;
    public bool mIsFirstPlay
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetBoolDefault(key, _mIsFirstPlay);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetBool(key, value);
        }
    }

    public static bool _mIsUseSlide;
    public bool mIsUseSlide
    {
        get
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("get_".Length);
            return GetBoolDefault(key, _mIsUseSlide);
        }
        set
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            var key = methodName.Substring("set_".Length);
            SetBool(key, value);
        }
    }

    /// <summary>
    /// Although it sits among the persisted values, this is a plain auto-property and is lost when
    /// the app closes.
    /// </summary>
    public int CurrentScoreDQFS当前分数{get;set;}
    

    #region 运行使用的临时数据 不需要保存的；

    /// <summary>
    /// 游戏的状态；
    /// </summary>
    public GameState mGameState{get;set;}
    /// <summary>
    /// None of these touch PlayerPrefs. The constructor gives them their starting values once, and
    /// nothing in this class resets them afterwards.
    /// </summary>
    public int mNowScore{get;set;}
    public float mOilMassNumber{get;set;}
    public bool mIsPlayAudio{get;set;}
    public int mResurrectionCoinCount{get;set;} //复活需要的Coin数量
    public int mSnakeBodyCount{get;set;}     //蛇身节点数量
    public bool mIsHaveSpeedBuffFun{get;set;}  //在本关卡中是否已经吃到过加速buff 吃过了就不能在吃了//
    public int mSpecialTrackPathIndex{get;set;}


    public bool mIsLeftTiltButtonClick{get;set;} //左转按钮有没有按着
    public bool mIsRightTiltButtonClick{get;set;} //右转按钮有没有按着
    public SlideType mSlideType {get;set;}
    public int mDuanIndex{get;set;} //当前是在哪一段；
    public bool mIsAddSpeed{get;set;} //是否是在加速状态；
    public float mSnakeMoveTime{get;set;} //每一步行动的时间间隔；
    public float mSnakeMoveSpeed{get;set;} //每一步行动的速度；
    public float mAddScoreTime{get;set;}
    public bool mHaveDeath{get;set;} //是否是要死亡；
    public bool mHaveShowOilTipe{get;set;} //是否已经显示过油尽的提示了；

    #endregion

    private float GetFloatDefault(string key, float defaultValue)
    {
        // The HasKey check matters because PlayerPrefs getters return 0 for a missing key, which
        // would hide defaults such as 100 for JK金块.
        if (PlayerPrefs.HasKey(key)) return PlayerPrefs.GetFloat(key);

        return defaultValue;
    }

    private void SetFloat(string key, float num)
    {
        PlayerPrefs.SetFloat(key, num);
        Save();
    }

    private bool GetBoolDefault(string key, bool defaultValue)
    {
        // Only a stored 1 reads as true. SetBool writes -1 for false, and any other stored integer
        // also reads as false.
        if (PlayerPrefs.HasKey(key)) return PlayerPrefs.GetInt(key) == 1;

        return defaultValue;
    }

    private void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : -1);
        Save();
    }

    private int GetIntDefault(string key, int defaultValue)
    {
        if (PlayerPrefs.HasKey(key)) return PlayerPrefs.GetInt(key);

        return defaultValue;
    }

    /// <summary>
    /// Each setter writes into PlayerPrefs at once, so a following get returns the new value even
    /// before the scheduled disk flush.
    /// </summary>
    private void SetInt(string key, int num)
    {
        PlayerPrefs.SetInt(key, num);
        Save();
    }

    private string GetStringDefault(string key, string defaultValue)
    {
        if (PlayerPrefs.HasKey(key)) return PlayerPrefs.GetString(key);

        return defaultValue;
    }

    private void SetString(string key, string str)
    {
        PlayerPrefs.SetString(key, str);
        Save();
    }
    #endregion


    #region save
    /// <summary>
    /// In edit mode this flushes at once. In play mode the first change schedules SaveImmediately
    /// under the key GamePref_Save() with a delay of 1. Further changes before that call fires
    /// return early, so ten setters in one frame cause a single flush.
    /// </summary>
    public void Save()
    {
        if (Application.isPlaying == false)
        {
            PlayerPrefs.Save();
        }
        else
        {
            if (DDDelay.DelayContains("GamePref_Save()"))
            {
                return;
            }

            DDDelay.DelayCall("GamePref_Save()", 1, SaveImmediately);
        }
    }

    /// <summary>
    /// This flushes without waiting, for callers that cannot wait for the pending delayed call; the
    /// delayed call still fires later.
    /// </summary>
    public void SaveImmediately()
    {
        PlayerPrefs.Save();
    }

    #endregion


}
