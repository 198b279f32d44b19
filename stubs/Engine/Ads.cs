// Stand-in for the mobile ad SDK (Google Mobile Ads, namespace GoogleMobileAds.Api): only what DDAd
// calls to start it and hand it the banner, interstitial and rewarded-video keys. It takes the keys
// and shows nothing. Written for this project; not the SDK's code.
namespace GoogleMobileAds.Api
{
    /// <summary>The SDK's start.</summary>
    public static class MobileAds
    {
        private static string sAppId;

        /// <summary>Starts the SDK with the app's id.</summary>
        public static void Initialize(string appId)
        {
            sAppId = appId;
        }
    }

    /// <summary>A banner size.</summary>
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        private readonly int mWidth;
        private readonly int mHeight;

        public AdSize(int width, int height)
        {
            mWidth = width;
            mHeight = height;
        }
    }

    /// <summary>Where a banner sits on the screen.</summary>
    public enum AdPosition
    {
        Top,
        Bottom
    }

    /// <summary>A banner for an ad unit; shows nothing.</summary>
    public class BannerView
    {
        private readonly string mAdUnitId;
        private readonly AdSize mSize;
        private readonly AdPosition mPosition;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            mAdUnitId = adUnitId;
            mSize = adSize;
            mPosition = position;
        }
    }

    /// <summary>A full-screen ad for an ad unit; shows nothing.</summary>
    public class InterstitialAd
    {
        private readonly string mAdUnitId;

        public InterstitialAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
        }
    }

    /// <summary>A rewarded video for an ad unit; shows nothing.</summary>
    public class RewardedAd
    {
        private readonly string mAdUnitId;

        public RewardedAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
        }
    }
}
