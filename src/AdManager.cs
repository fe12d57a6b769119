using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Persists across scenes and keeps one interstitial loaded at a time, requesting a new one after
/// each close or failed load.
/// </summary>
public class AdManager : MonoBehaviour
{
    private string app_ID = "YOUR_ADMOB_APP_ID";

    private string interstitial_ad_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    
    private InterstitialAd int_ad;

    private void Awake()
    {
        //Make sure this never gets destroyed
        DontDestroyOnLoad(gameObject);
        // Initialization runs in Awake so it happens before Start creates and loads the first ad.
        MobileAds.Initialize(app_ID);
    }

    public void Start()
    {
        int_ad = new InterstitialAd(interstitial_ad_ID);
        
        //Handlers fired when the interstitial ad is closed or fails to load
        int_ad.OnAdClosed += HandleOnInterstitialAdClosed;
        // Reloading on failure retries right away, with no delay between attempts.
        int_ad.OnAdFailedToLoad += HandleOnInterstitialFailedToLoad;
        //Load first interstitial ad
        UpdateInterstitial();
    }
    private void UpdateInterstitial()
    {
        //Builds the ad request:
        AdRequest req = new AdRequest.Builder().Build();

        //LoadAd etc are async
        int_ad.LoadAd(req);
    }

    private void ShowInterstitialAd()
    {
        //Shows the interstitial ad once it detects it's loaded

        if (int_ad.IsLoaded())
        {
            int_ad.Show();
        }

        //In case it hasn't loadded yet, a function will handle the situation:
        else
        {
            // When no ad is ready yet, GlobalScript continues the game in place of the ad.
            GameObject.Find("Main Camera").GetComponent<GlobalScript>().FailedToLoad();
        }
    }

    //This is basically a trigger/listener that fires when ad is closed
    //Functions displayed in GlobalScript
    public void HandleOnInterstitialAdClosed(object sender, System.EventArgs args)
    {
        GameObject.Find("Main Camera").GetComponent<GlobalScript>().CloseAd();
        // An interstitial can only be shown once, so a new one is requested for the next show.
        UpdateInterstitial();
    }
    public void HandleOnInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        UpdateInterstitial();
    }

    public void DisplayAd()
    {
        ShowInterstitialAd();
    }
}
