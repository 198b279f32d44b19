/*
 * Runs once at app load through Unity's RuntimeInitializeOnLoadMethod hook, guarded by a static
 * flag. It sets the language and publisher, registers one consumable purchase before initialising
 * DDIap, and stores ad identifiers in DDGlobalData. It reads DDAd.sInstance last, so that access
 * comes after every identifier is set.
 */
using RENLAVO;

public class GameGlobalInit
{
    private static bool sIsInited = false;
    [UnityEngine.RuntimeInitializeOnLoadMethod]
    public static void Init()
    {
        if (sIsInited == true)
            return;

        DDLang.SetLangType(DDLang.LangType.cn);
        // This only seeds the static default that GamePref.mIsShowChinese returns while no value
        // has been saved for it.
        GamePref._mIsShowChinese = DDLang.IsCN_OR_TW();
        sIsInited = true;
        DDGlobalData.PUBLISHER_TYPE = DDGlobalData.enumPUBLISHER_TYPE.GT7;

        DDIap.sInstance.RegComsumable可消耗("item01");
        DDIap.sInstance.pGlobalAppNum = 9999;
        DDIap.sInstance.Init();

        DDGlobalData.APPSTORE_URL = "xxxxxxxxxx";

        DDGlobalData.ANDROID_ADMOB_APPID = "xxxxxxxxxx";
        DDGlobalData.ANDROID_ADMOB_BANNER = "xxxxxxxxxx";
        DDGlobalData.ANDROID_ADMOB_PAGE = "xxxxxxxxxx";
        DDGlobalData.ANDROID_ADMOB_REWARD_VIDEO = "xxxxxxxxxx";

        DDGlobalData.IOS_ADMOB_APPID = "xxxxxxxxxx";
        DDGlobalData.IOS_ADMOB_BANNER = "xxxxxxxxxx";
        DDGlobalData.IOS_ADMOB_PAGE = "xxxxxxxxxx";
        DDGlobalData.IOS_ADMOB_REWARD_VIDEO = "xxxxxxxxxx";

        DDGlobalData.ANDROID_FACEBOOK_BANNER_KEY = "xxxxxxxxxx";
        DDGlobalData.ANDROID_FACEBOOK_PAGE_KEY = "xxxxxxxxxx";
        DDGlobalData.IOS_FACEBOOK_BANNER_KEY = "xxxxxxxxxx";
        DDGlobalData.IOS_FACEBOOK_PAGE_KEY = "xxxxxxxxxx";

        _ = DDAd.sInstance;

    }
}
