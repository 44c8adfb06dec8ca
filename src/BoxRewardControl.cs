/*
 * BtnClick opens the box at the given index. It draws a prize, credits either coins or one breaker
 * through GameData, and shows the prize's sprite, amount and particle. It then makes the box
 * non-interactable, so a later click returns early.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward boxes: each box opens once and grants one LUCKY_SPIN_REWARDS prize, coins or a breaker.
/// </summary>
public class BoxRewardControl : MonoBehaviour
{
    public static BoxRewardControl _instance;
    public List<ListRewardClass> ListBox;
    /// <summary>
    /// One sprite per prize, in LUCKY_SPIN_REWARDS order from FIVE_COINS_REWARD to OVEN_BREAKER_REWARD.
    /// </summary>
    public List<Sprite> RewardSprite;

    void Awake()
    {
        _instance = this;
    }

    public void BtnClick(int ListID)
    {
        ListRewardClass box = ListBox[ListID];
        if (!box.BoxReward.interactable)
        {
            return;
        }
        // Unity's integer Random.Range excludes its maximum, so the + 1 lets OVEN_BREAKER_REWARD
        // be drawn.
        LUCKY_SPIN_REWARDS prize = (LUCKY_SPIN_REWARDS)Random.Range(0, (int)LUCKY_SPIN_REWARDS.OVEN_BREAKER_REWARD + 1);
        GameData data = GameData.instance;
        // Breakers leave amount at 1, so their text reads "+1".
        int amount = 1;
        switch (prize)
        {
            case LUCKY_SPIN_REWARDS.FIVE_COINS_REWARD: amount = 5; break;
            case LUCKY_SPIN_REWARDS.TEN_COINS_REWARD: amount = 10; break;
            case LUCKY_SPIN_REWARDS.TWENTY_COINS_REWARD: amount = 20; break;
            case LUCKY_SPIN_REWARDS.THIRTY_COINS_REWARD: amount = 30; break;
            case LUCKY_SPIN_REWARDS.SINGLE_BREAKER_REWARD: data.SaveSingleBreaker(data.GetSingleBreaker() + 1); break;
            case LUCKY_SPIN_REWARDS.ROW_BREAKER_REWARD: data.SaveRowBreaker(data.GetRowBreaker() + 1); break;
            case LUCKY_SPIN_REWARDS.COL_BREAKER_REWARD: data.SaveColumnBreaker(data.GetColumnBreaker() + 1); break;
            case LUCKY_SPIN_REWARDS.RAINBOW_BREAKER_REWARD: data.SaveRainbowBreaker(data.GetRainbowBreaker() + 1); break;
            case LUCKY_SPIN_REWARDS.OVEN_BREAKER_REWARD: data.SaveOvenBreaker(data.GetOvenBreaker() + 1); break;
        }
        // This relies on the coin prizes coming first in the enum; TEN_COINS_REWARD adds 10 to the
        // saved coins.
        if (prize <= LUCKY_SPIN_REWARDS.THIRTY_COINS_REWARD)
        {
            data.SavePlayerCoin(data.GetPlayerCoin() + amount);
        }
        // The prize value indexes RewardSprite directly, so the list needs an entry for every
        // prize.
        box.ItemImages.sprite = RewardSprite[(int)prize];
        box.TextItem.text = "+" + amount;
        box.BoxParticle.gameObject.SetActive(true);
        box.BoxParticle.Play();
        box.BoxReward.interactable = false;
    }
}
