// Stand-ins for Stan's Assets plugins (SA): the persistent Singleton pattern, the AdMob controller
// (an ad service: a plain stand-in that loads an interstitial while online and shows it once loaded)
// and Google Analytics (a plain stand-in that logs each screen view).
using System;
using UnityEngine;
using Crosstales.OnlineCheck;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        /// <summary>Finds or creates the one persistent object holding T.</summary>
        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
    public bool IsInited { get; private set; }
    public string InterstisialUnitId { get; private set; }
    bool interstitialLoaded;

    public event Action OnInterstitialLoaded = delegate { };
    public event Action<int> OnInterstitialFailedLoading = delegate { };
    public event Action OnInterstitialOpened = delegate { };
    public event Action OnInterstitialClosed = delegate { };

    public void Init(string interstitialUnitId)
    {
        IsInited = true;
        InterstisialUnitId = interstitialUnitId;
    }

    public void SetInterstisialsUnitID(string interstitialUnitId) { InterstisialUnitId = interstitialUnitId; }

    public void LoadInterstitialAd()
    {
        if (OnlineCheck.isInternetAvailable) { interstitialLoaded = true; OnInterstitialLoaded(); }
        else { interstitialLoaded = false; OnInterstitialFailedLoading(2); }
    }

    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        OnInterstitialOpened();
        OnInterstitialClosed();
    }
}

public class AndroidGoogleAnalytics : SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>
{
    public void SendView(string appScreen) { Debug.Log("analytics view: " + appScreen); }
}
