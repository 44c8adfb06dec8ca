using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gift panel shown when a machine is bought: grants boosters of one kind and coins.
/// </summary>
public class GiftLevelControl : MonoBehaviour
{
    public static GiftLevelControl _instance;
    public GameObject GiftPanel;
    public Image BoosterImage;
    public List<Sprite> BoosterSprite;
    public Text BoosterTxt;
    public Text CoinTxt;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// BoosterType is a BOOSTER_TYPE value from 1 (single) to 5 (oven); BoosterSprite holds their
    /// sprites in that order.
    /// </summary>
    public void ShowGift(int BoosterNum, int CoinNum, int BoosterType)
    {
        GameData data = GameData.instance;
        switch ((BOOSTER_TYPE)BoosterType)
        {
            case BOOSTER_TYPE.SINGLE_BREAKER:
                data.SaveSingleBreaker(data.GetSingleBreaker() + BoosterNum);
                break;
            case BOOSTER_TYPE.COLUMN_BREAKER:
                data.SaveColumnBreaker(data.GetColumnBreaker() + BoosterNum);
                break;
            case BOOSTER_TYPE.ROW_BREAKER:
                data.SaveRowBreaker(data.GetRowBreaker() + BoosterNum);
                break;
            case BOOSTER_TYPE.RAINBOW_BREAKER:
                data.SaveRainbowBreaker(data.GetRainbowBreaker() + BoosterNum);
                break;
            case BOOSTER_TYPE.OVEN_BREAKER:
                data.SaveOvenBreaker(data.GetOvenBreaker() + BoosterNum);
                break;
        }
        data.SavePlayerCoin(data.GetPlayerCoin() + CoinNum);

        GiftPanel.SetActive(true);
        BoosterImage.sprite = BoosterSprite[BoosterType - 1];
        BoosterTxt.text = "+" + BoosterNum;
        CoinTxt.text = "+" + CoinNum;
    }
}
