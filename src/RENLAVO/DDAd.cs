using GoogleMobileAds.Api;

namespace RENLAVO
{
    /// <summary>
    /// The ads: made once, from this platform's AdMob keys in DDGlobalData, which start the ad SDK.
    /// </summary>
    public class DDAd
    {
        private static DDAd sAd;

        private readonly BannerView mBanner;
        private readonly InterstitialAd mInterstitial;
        private readonly RewardedAd mRewardedAd;

        private DDAd()
        {
#if UNITY_IOS
            string tempAppId = DDGlobalData.IOS_ADMOB_APPID;
            string tempBanner = DDGlobalData.IOS_ADMOB_BANNER;
            string tempPage = DDGlobalData.IOS_ADMOB_PAGE;
            string tempReward = DDGlobalData.IOS_ADMOB_REWARD_VIDEO;
#else
            string tempAppId = DDGlobalData.ANDROID_ADMOB_APPID;
            string tempBanner = DDGlobalData.ANDROID_ADMOB_BANNER;
            string tempPage = DDGlobalData.ANDROID_ADMOB_PAGE;
            string tempReward = DDGlobalData.ANDROID_ADMOB_REWARD_VIDEO;
#endif
            MobileAds.Initialize(tempAppId);
            mBanner = new BannerView(tempBanner, AdSize.Banner, AdPosition.Bottom);
            mInterstitial = new InterstitialAd(tempPage);
            mRewardedAd = new RewardedAd(tempReward);
        }

        /// <summary>
        /// The one instance, made on first use (after GameGlobalInit has set the keys).
        /// </summary>
        public static DDAd sInstance
        {
            get
            {
                if (sAd == null)
                {
                    sAd = new DDAd();
                }

                return sAd;
            }
        }
    }
}
