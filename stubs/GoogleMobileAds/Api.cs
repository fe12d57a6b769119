// Stand-in for the ad service SDK (GoogleMobileAds.Api). No ad can be fetched here: LoadAd makes the
// interstitial ready on a later frame, and Show raises OnAdClosed as a viewer closing it would.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class InterstitialAd
    {
        int loaded_at_frame = -1;

        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // loading never fails here
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded_at_frame = UnityEngine.Time.frameCount;
        }

        public bool IsLoaded()
        {
            return loaded_at_frame >= 0 && UnityEngine.Time.frameCount > loaded_at_frame;
        }

        public void Show()
        {
            if (!IsLoaded())
                return;
            loaded_at_frame = -1;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
