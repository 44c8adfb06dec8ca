/*
 * Asks the player for a store rating at set star totals. On start, it seeds the rate flag to true
 * and the step to 0 if either is missing. Then, while rating is still wanted and the step is below
 * 4, it sums stars over opened levels. It opens the panel when the total is 18-30, 31-70, or 181
 * and above. Each prompt saves a higher step, so the same band does not open the panel again.
 */
using UnityEngine;

public class RatePopup : MonoBehaviour
{

    public GameObject PanelRate;
    bool RateStatus;
    int RateStep;

    void Start()
    {
        if (ES2.Exists(Keysave.KeyRate))
        {
            RateStatus = ES2.Load<bool>(Keysave.KeyRate);
        }
        else
        {
            ES2.Save<bool>(true, Keysave.KeyRate);
            RateStatus = true;

        }

        if (ES2.Exists(Keysave.KeyRateStep))
        {

        }
        else
        {
            ES2.Save<int>(0, Keysave.KeyRateStep);
        }

        if (RateStatus)
        {
            CheckRate();
        }
    }

    void CheckRate()
    {
        if (ES2.Load<int>(Keysave.KeyRateStep) < 4)
        {
            int _Num = 0;
            for (int a = 1; a <= GameData.instance.GetOpendedLevel(); a++)
            {
                _Num += GameData.instance.GetLevelStar(a);
            }

            // Totals below 18 or from 71 to 180 show nothing.
            if (_Num >= 18 && _Num <= 30)
            {
                PopUpRate(1);
            }

            if (_Num >= 31 && _Num <= 70)
            {
                PopUpRate(2);
            }

            if (_Num >= 181)
            {
                PopUpRate(3);
            }
        }
    }

    void PopUpRate(int RateStep)
    {
        Debug.Log(RateStep);
        // Band 1 moves the step to 1, band 2 to 3 and band 3 to 5. After band 2, only band 3 can
        // fire. After band 3, the step check in CheckRate stops all prompts.
        if (RateStep == 1 && ES2.Load<int>(Keysave.KeyRateStep) <= 0)
        {
            PanelRate.SetActive(true);
            ES2.Save<int>(1, Keysave.KeyRateStep);
        }

        if (RateStep == 2 && ES2.Load<int>(Keysave.KeyRateStep) <= 1)
        {
            PanelRate.SetActive(true);
            ES2.Save<int>(3, Keysave.KeyRateStep);
        }

        if (RateStep == 3)
        {
            PanelRate.SetActive(true);
            ES2.Save<int>(5, Keysave.KeyRateStep);
        }
    }

    /// <summary>
    /// Restores both saved values to their first-run state, which turns prompts back on.
    /// </summary>
    public void ResetBtn()
    {
        ES2.Save<bool>(true, Keysave.KeyRate);
        ES2.Save<int>(0, Keysave.KeyRateStep);
    }

    public void RateGame()
    {
        // Saving false stops CheckRate from running on later starts until ResetBtn is used.
        RateStatus = false;
        ES2.Save<bool>(RateStatus, Keysave.KeyRate);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.draberio.juice.match3");
        PanelRate.SetActive(false);
    }
}
