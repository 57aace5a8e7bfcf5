// Stand-in for the Google Mobile Ads network (Android.Gms.Ads): ads load when asked; a rewarded video, shown, runs the listener's callbacks; an interstitial, shown, prints a line.
using System;
using Android.Content;
using Android.Gms.Ads.Reward;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context) => new RewardedVideoAd();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context) { }

        public string AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Loaded at once; the SDK loads asynchronously over the network and can fail.
        /// </summary>
        public void LoadAd(AdRequest request) { IsLoaded = true; }

        public void Show()
        {
            IsLoaded = false;
            Console.WriteLine("Ads: interstitial shown");
        }
    }
}

namespace Android.Gms.Ads.Reward
{
    public interface IRewardItem { }

    public interface IRewardedVideoAdListener
    {
        void OnRewarded(IRewardItem reward);
        void OnRewardedVideoAdClosed();
        void OnRewardedVideoAdFailedToLoad(int errorCode);
        void OnRewardedVideoAdLeftApplication();
        void OnRewardedVideoAdLoaded();
        void OnRewardedVideoAdOpened();
        void OnRewardedVideoStarted();
    }

    public interface IRewardedVideoAd
    {
        IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        bool IsLoaded { get; }
        void LoadAd(string adUnitId, AdRequest request);
        void Show();
    }

    class RewardedVideoAd : IRewardedVideoAd
    {
        class RewardItem : IRewardItem { }

        public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Loads at once and calls OnRewardedVideoAdLoaded before returning, unlike the SDK, which
        /// loads over the network and reports later, perhaps through OnRewardedVideoAdFailedToLoad.
        /// </summary>
        public void LoadAd(string adUnitId, AdRequest request)
        {
            IsLoaded = true;
            RewardedVideoAdListener.OnRewardedVideoAdLoaded();
        }

        /// <summary>The video plays at once and to its end.</summary>
        public void Show()
        {
            IsLoaded = false;
            RewardedVideoAdListener.OnRewardedVideoAdOpened();
            RewardedVideoAdListener.OnRewardedVideoStarted();
            RewardedVideoAdListener.OnRewarded(new RewardItem());
            RewardedVideoAdListener.OnRewardedVideoAdClosed();
        }
    }
}
