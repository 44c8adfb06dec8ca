/*
 * Runs a spin machine. A button press starts a 3.9-second spin, then a random draw picks one of
 * four candy sprites and adds 0 to 3 coins to the saved total. Spins are counted in a persisted
 * counter. When a spin ends with the counter at 3 or more, an interstitial is shown and the
 * counter resets. While the object is enabled, an online check repeats every second, and spins are
 * refused until it reports a connection. Interstitials are preloaded on enable and reloaded five
 * seconds after each show.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using Crosstales.OnlineCheck;
using SA.Common.Pattern;

public class MachineScript : MonoBehaviour
{

    public Sprite[] _Sprite;
    public ParticleSystem _ParCoin;
    /// <summary>
    /// True from SpinBtn until Update finishes the countdown, so a second press during a spin is
    /// ignored.
    /// </summary>
    bool SpinStart;
    public GameObject SpinFx;
    public GameObject Candy;
    public Text GearTxt;

    /// <summary>
    /// Number of spins since the last interstitial, persisted under KeySpinNum so it survives
    /// restarts.
    /// </summary>
    int SpinAds;
    public Text SpinTextNum;

    int _Candy;

    /// <summary>
    /// Remaining spin time in seconds, counted down by Update and reset to 3.9 after each spin.
    /// </summary>
    float _SpinTime = 3.9f;
    int KetQua;

    bool RewardLoaded;
    Image ChangeSkin;
    string InterstitialUnityId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    public Text CheckInternet;
    bool internetStatus = true;

    public static bool CheckLoadAds = false;
    public static bool CheckInit = false;

    void Awake()
    {
        // If the ad controller is already initialized, it is reused and its interstitial unit is
        // switched only when it differs; otherwise it is initialized with this unit.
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
        if (ES2.Exists(Keysave.KeySpinNum))
        {
            SpinAds = ES2.Load<int>(Keysave.KeySpinNum);
        }
        else
        {
            ES2.Save<int>(0, Keysave.KeySpinNum);
            SpinAds = 0;
        }


       _ParCoin = _ParCoin.GetComponent<ParticleSystem>();
        ChangeSkin = Candy.GetComponent<Image>();
        SpinFx.SetActive(false);
    }

    void OnEnable()
    {
        CheckInternet.text = "Checking...";
        // Spins stay blocked from enable until the first check, one second later, confirms a
        // connection.
        internetStatus = false;
        StartCoroutine(InternetChecking());
        LoadRewardAds();
    }

    // Update is called once per frame
    void Update()
    {
        if (SpinStart)
        {
            SpinFx.SetActive(true);
            _SpinTime -= Time.deltaTime;
            if (_SpinTime < 0)
            {
                // SpinBtn already raised the counter, so the spin that brought it to 3 shows the
                // ad as that spin ends.
                if (SpinAds >= 3)
                {
                    ShowRewardAds();
                }
                _SpinTime = 3.9f;
                SpinStart = false;
                SpinFx.SetActive(false);
                Candy.SetActive(true);
                // Integer Random.Range excludes 1000, so KetQua is 0..999. Then 0-100 (101 values)
                // gives no coin, 101-700 (600) gives one, 701-970 (270) gives two, and 971-999
                // (29) gives three.
                KetQua = Random.Range(0, 1000);
                if (KetQua >= 0 && KetQua <= 100)
                {
                    ChangeSkin.sprite = _Sprite[0];
                    Debug.Log("Add 0");
                }
                else if (KetQua >= 101 && KetQua <= 700)
                {
                    ChangeSkin.sprite = _Sprite[1];
                    // The coin total lives in GameData; the label is refreshed from the saved
                    // value, not from a local copy.
                    GameData.instance.SavePlayerCoin(GameData.instance.GetPlayerCoin() + 1);
                    GearTxt.text = GameData.instance.GetPlayerCoin().ToString();
                    _ParCoin.gameObject.SetActive(true);
                    _ParCoin.Play();
                    Debug.Log("Add 1");
                }

                if (KetQua >= 701 && KetQua <= 970)
                {
                    _ParCoin.gameObject.SetActive(true);
                    _ParCoin.Play();
                    ChangeSkin.sprite = _Sprite[2];
                    GameData.instance.SavePlayerCoin(GameData.instance.GetPlayerCoin() + 2);
                    GearTxt.text = GameData.instance.GetPlayerCoin().ToString();
                    Debug.Log("Add 2");
                }

                if (KetQua >= 971 && KetQua <= 1000)
                {
                    _ParCoin.gameObject.SetActive(true);
                    _ParCoin.Play();
                    ChangeSkin.sprite = _Sprite[3];
                    GameData.instance.SavePlayerCoin(GameData.instance.GetPlayerCoin() + 3);
                    GearTxt.text = GameData.instance.GetPlayerCoin().ToString();
                    Debug.Log("Add 3");
                }
            }

        }
    }

    public void SpinBtn()
    {
        if (!SpinStart)
        {
            if (!internetStatus)
            {
                // Offline presses do nothing and leave the counter untouched.
                return;
            }
            SpinAds += 1;
            Debug.Log(SpinAds);
            // Saved before the spin plays, so the count persists even if the app closes mid-spin.
            ES2.Save<int>(SpinAds, Keysave.KeySpinNum);
            SpinStart = true;
            Candy.SetActive(false);
        }
    }

    public void LoadRewardAds()
    {
        Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
    }

    public void ShowRewardAds()
    {
        Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
        // The counter resets as soon as the show is requested, without checking whether the ad
        // displayed.
        SpinAds = 0;
        ES2.Save<int>(0, Keysave.KeySpinNum);
        StartCoroutine(delayLoadAds());
    }

    IEnumerator delayLoadAds()
    {
        // Wait before preloading the next interstitial.
        yield return new WaitForSeconds(5f);
        LoadRewardAds();
    }

    IEnumerator InternetChecking()
    {
        yield return new WaitForSeconds(1f);
        OnlineCheckFc();
        // Restarts itself, so the check repeats every second while the object is active. Disabling
        // the object stops its coroutines, and OnEnable starts a fresh chain.
        StartCoroutine(InternetChecking());
    }

    void OnlineCheckFc()
    {
        if (OnlineCheck.isInternetAvailable)
        {
            internetStatus = true;
            CheckInternet.text = "Ready !";
        }
        else
        {
            internetStatus = false;
            CheckInternet.text = "No Internet connection !";
        }
    }
}
