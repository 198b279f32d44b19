/*
 * Static settings read by other classes: DDAd's constructor picks the iOS AdMob keys in iOS builds
 * and the Android ones otherwise, so these fields must be filled before DDAd.sInstance is first
 * read.
 */
namespace RENLAVO
{
    /// <summary>
    /// The publisher, the store link and the ad keys, set once at launch by GameGlobalInit.
    /// </summary>
    public static class DDGlobalData
    {
        public enum enumPUBLISHER_TYPE
        {
            GT7
        }

        public static enumPUBLISHER_TYPE PUBLISHER_TYPE = enumPUBLISHER_TYPE.GT7;

        public static string APPSTORE_URL = "";

        /// <summary>
        /// DDAd passes APPID to MobileAds.Initialize and uses BANNER for a bottom banner, PAGE for
        /// the interstitial and REWARD_VIDEO for the rewarded ad.
        /// </summary>
        public static string ANDROID_ADMOB_APPID = "";
        public static string ANDROID_ADMOB_BANNER = "";
        public static string ANDROID_ADMOB_PAGE = "";
        public static string ANDROID_ADMOB_REWARD_VIDEO = "";

        public static string IOS_ADMOB_APPID = "";
        public static string IOS_ADMOB_BANNER = "";
        public static string IOS_ADMOB_PAGE = "";
        public static string IOS_ADMOB_REWARD_VIDEO = "";

        public static string ANDROID_FACEBOOK_BANNER_KEY = "";
        public static string ANDROID_FACEBOOK_PAGE_KEY = "";
        public static string IOS_FACEBOOK_BANNER_KEY = "";
        public static string IOS_FACEBOOK_PAGE_KEY = "";
    }
}
