// Tests of the start: launch, the loading screen and the saved data.
using System.Collections.Generic;
using System.IO;
using RENLAVO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchSetsLanguagePublisherPurchasingAndAdsOnce()
    {
        // Launching from "Stove" runs the global init: Chinese language, the GT7 publisher, app
        // number 9999, an unbought item01 and a created banner.
        GameWorld.Start("Stove");

        Assert.True(DDLang.IsCN_OR_TW());
        Assert.True(GamePref.sInstance.mIsShowChinese);
        Assert.Equal(DDGlobalData.enumPUBLISHER_TYPE.GT7, DDGlobalData.PUBLISHER_TYPE);
        Assert.Equal(9999, DDIap.sInstance.pGlobalAppNum);
        Assert.False(DDIap.sInstance.pController.products.WithID("item01").hasReceipt);
        Assert.Equal("xxxxxxxxxx", DDGlobalData.ANDROID_ADMOB_APPID);
        Assert.NotNull(GameWorld.Field<object>(DDAd.sInstance, "mBanner"));

        // A second Init (as a second start does) leaves what was changed since alone.
        DDLang.SetLangType(DDLang.LangType.en);
        DDIap.sInstance.pGlobalAppNum = 1;
        GameGlobalInit.Init();
        Assert.False(DDLang.IsCN_OR_TW());
        Assert.Equal(1, DDIap.sInstance.pGlobalAppNum);
        // The language and app number are put back by hand, since the Init above shows that a
        // later start leaves changed values in place.
        DDLang.SetLangType(DDLang.LangType.cn);
        DDIap.sInstance.pGlobalAppNum = 9999;
    }

    [Fact]
    public void LoadingScreenFillsThenMainActivatesAfterThreeSeconds()
    {
        GameWorld.Start("Stove");
        var tempBar = Object.FindObjectOfType<GameStoveAI>().mProgressBar.GetComponent<Image>();
        // Two readings 25 frames apart show that the bar has started filling and keeps growing.
        GameWorld.Step(25);
        float tempEarly = tempBar.fillAmount;
        GameWorld.Step(25);
        Assert.True(tempEarly > 0 && tempBar.fillAmount > tempEarly);

        // The load is done by frame 100, yet "main" waits for the three seconds.
        GameWorld.Step(98);
        // The bar is full while "Stove" is still the only scene. Three more frames cross the three
        // seconds, and "main" replaces it rather than loading over it.
        Assert.Equal(1, tempBar.fillAmount);
        Assert.Equal(new List<string> { "Stove" }, GameWorld.Scenes());
        GameWorld.Step(3);
        Assert.Equal(new List<string> { "main" }, GameWorld.Scenes());
    }

    [Fact]
    public void SavedDataDefaultsRoundTripAndEvents()
    {
        GameWorld.Start("Empty");
        var tempPref = GamePref.sInstance;
        // A fresh save starts with JK金块 100, YB银币 200, first play on, one body segment and 100
        // oil.
        Assert.Equal(100, tempPref.JK金块);
        Assert.Equal(200, tempPref.YB银币);
        Assert.True(tempPref.mIsFirstPlay);
        Assert.Equal(1, tempPref.mSnakeBodyCount);
        Assert.Equal(100, tempPref.mOilMassNumber);

        var tempSent = new List<object>();
        System.Action<object> tempListener = aValue => tempSent.Add(aValue);
        DDEvent.AddListener(GameEventType.JK_金块值变更消息, tempListener);
        DDEvent.AddListener(GameEventType.YB_银币值变更消息, tempListener);
        // Setting the same value twice still sends a change event each time, so the listener
        // records 7, 7, 9.
        tempPref.JK金块 = 7;
        tempPref.JK金块 = 7;
        tempPref.YB银币 = 9;
        tempPref.mIsFirstPlay = false;
        tempPref.mHaveAds = true;
        DDEvent.RemoveListener(GameEventType.JK_金块值变更消息, tempListener);
        DDEvent.RemoveListener(GameEventType.YB_银币值变更消息, tempListener);
        Assert.Equal(new List<object> { 7, 7, 9 }, tempSent);
        // A false mIsFirstPlay is stored as -1 and a true mHaveAds as 1.
        Assert.Equal(-1, PlayerPrefs.GetInt("mIsFirstPlay"));
        Assert.Equal(1, PlayerPrefs.GetInt("mHaveAds"));

        // A new GamePref made through its non-public constructor shows the values saved above.
        var tempFresh = (GamePref)System.Activator.CreateInstance(typeof(GamePref), true);
        Assert.Equal(7, tempFresh.JK金块);
        Assert.False(tempFresh.mIsFirstPlay);
    }

    [Fact]
    public void SetsInPlayMakeOneSaveASecondLater()
    {
        // The first set in play queues one save under "GamePref_Save()", and the later set joins
        // it. Counting from the first set, 10 + 39 = 49 frames stay short of the one-second delay
        // and 51 pass it. So the second set did not restart the wait, and mBestScore reaches the
        // file only then.
        GameWorld.Start("Empty");
        GamePref.sInstance.mCoinCount = 3;
        GameWorld.Step(10);
        GamePref.sInstance.mBestScore = 5;
        Assert.True(DDDelay.DelayContains("GamePref_Save()"));
        GameWorld.Step(39);
        Assert.DoesNotContain("mBestScore", File.ReadAllText(PlayerPrefs.FilePath));
        GameWorld.Step(2);
        Assert.Contains("mBestScore", File.ReadAllText(PlayerPrefs.FilePath));
        Assert.False(DDDelay.DelayContains("GamePref_Save()"));
    }
}
