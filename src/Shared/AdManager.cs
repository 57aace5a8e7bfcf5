using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Panda_Farm_Android;

namespace Shared
{
    /// <summary>
    /// Holds the ad network's interstitial and rewarded video. The activity listens to the
    /// rewarded video, so its reward and close reach ScreenManager through Activity1.
    /// </summary>
    public class AdManager
    {
        // Placeholders: no ad unit ids are known.
        private const string InterstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        private const string RewardedVideoAdUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

        private InterstitialAd interstitialAd;
        private IRewardedVideoAd rewardedVideoAd;

        public void CreateAd(Activity1 activity)
        {
            interstitialAd = new InterstitialAd(activity);
            interstitialAd.AdUnitId = InterstitialAdUnitId;
            rewardedVideoAd = MobileAds.GetRewardedVideoAdInstance(activity);
            rewardedVideoAd.RewardedVideoAdListener = activity;
        }

        public void LoadInterstitial()
        {
            interstitialAd.LoadAd(new Android.Gms.Ads.AdRequest.Builder().Build());
        }

        public bool Is_Interstitial_Loaded()
        {
            return interstitialAd.IsLoaded;
        }

        /// <summary>
        /// Called from ScreenManager's timer thread. The load only asks the network for a video;
        /// its loaded callback on the activity does nothing.
        /// </summary>
        public void LoadRewardAd()
        {
            rewardedVideoAd.LoadAd(RewardedVideoAdUnitId, new Android.Gms.Ads.AdRequest.Builder().Build());
        }

        /// <summary>
        /// Shows the video only once it has loaded; the reward comes back through
        /// Activity1.OnRewarded.
        /// </summary>
        public void ShowRewardedVideo()
        {
            if (rewardedVideoAd.IsLoaded)
            {
                rewardedVideoAd.Show();
            }
        }

        public bool IsRewardLoaded()
        {
            return rewardedVideoAd.IsLoaded;
        }

        /// <summary>
        /// The rewarded video is the only video ad, so one is available when it has loaded.
        /// </summary>
        public bool Is_Any_Video_Ad_Available()
        {
            return IsRewardLoaded();
        }

        /// <summary>
        /// The level is not used: whether an interstitial is due is decided by the callers.
        /// </summary>
        public void ShowInterstitialAd(int level)
        {
            if (interstitialAd.IsLoaded)
            {
                interstitialAd.Show();
            }
        }

        /// <summary>
        /// The ad network gives no banner here, so there is no banner view to show or hide; the
        /// screens' own banner (AdRequest) is drawn by GameScreen.
        /// </summary>
        public void UpdateAds(bool isTopAd, bool isBottomAd)
        {
        }
    }
}
