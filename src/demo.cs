/*
 * Sets up the shared AdMob controller with an interstitial unit, loads an ad on start and writes
 * each ad event to a text label. When an ad opens, the next one is requested at once, so loading
 * starts while the current ad is on screen. ShowAds is public, for a button to call.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;

public class demo : MonoBehaviour
{
    public Text LogText;
    string InterstitialUnityId = "AdsID";

    /// <summary>
    /// Reuses an initialized controller, switching its interstitial unit only when it differs;
    /// otherwise initializes it with this unit.
    /// </summary>
    void Awake()
    {
        if (Singleton<AndroidAdMobController>.Instance.IsInited)
        {
            if (!Singleton<AndroidAdMobController>.Instance.InterstisialUnitId.Equals(InterstitialUnityId))
            {
                Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID(InterstitialUnityId);
            }
        }
        else
        {
            Singleton<AndroidAdMobController>.Instance.Init(InterstitialUnityId);
        }
    }

    void Start()
    {
        LoadAdsAds();
        Singleton<AndroidAdMobController>.Instance.OnInterstitialFailedLoading += OnFalseLoadFullAds;
        Singleton<AndroidAdMobController>.Instance.OnInterstitialLoaded += OnLoadedFullAds;
        Singleton<AndroidAdMobController>.Instance.OnInterstitialOpened += OnOpenFullAds;
        Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += OnCloseFullAds;
    }

    /// <summary>
    /// The int from the failure event is not used; every failure shows the same message.
    /// </summary>
    void OnFalseLoadFullAds(int Demo)
    {
        LogText.text = "Failed to connect to the internet";
    }

    void OnLoadedFullAds()
    {
        LogText.text = "ads Ready!";
    }

    void OnOpenFullAds()
    {
        LogText.text = "Spin +3";
        LoadAdsAds();
    }

    void OnCloseFullAds()
    {
        LogText.text = "Spin Ready.";
    }

    public void LoadAdsAds()
    {
        Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
    }

    public void ShowAds()
    {
        Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
    }
}
