/*
 * Loads the claimed row indexes at Start and redraws the rows. Each row shows its level and coins,
 * a reward button while it is unclaimed and the shop level is reached, and a checkmark once it is
 * claimed. ClickReward checks the same conditions again, adds the coins through GameData, saves
 * the list and redraws.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Achievement rows: row i is reached at shop level ShopLevelNeed[i] and pays RewardCoin[i] coins
/// once. Claimed rows are saved under Keysave.KeyArchivement.
/// </summary>
public class ArchivementControl : MonoBehaviour
{
    public static ArchivementControl _instance;
    public List<archivementItem> ListItem;
    public List<int> ShopLevelNeed;
    public List<int> RewardCoin;
    List<int> Claimed = new List<int>();

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        if (ES2.Exists(Keysave.KeyArchivement))
        {
            Claimed = ES2.LoadList<int>(Keysave.KeyArchivement);
        }
        ResetItem();
    }

    void ResetItem()
    {
        // ShopLevelNeed and RewardCoin are indexed by row, so each needs at least ListItem.Count
        // entries. With shop level 2 and needs 1, 2, 3, the first two buttons show.
        int shopLv = ES2.Load<int>(Keysave.KeyShopLevel);
        for (int i = 0; i < ListItem.Count; i++)
        {
            bool claimed = Claimed.Contains(i);
            ListItem[i].ItemID = i;
            ListItem[i].LvTxt.text = "Lv " + ShopLevelNeed[i];
            ListItem[i].RewardTxt.text = RewardCoin[i].ToString();
            ListItem[i].RewardBtn.gameObject.SetActive(!claimed && shopLv >= ShopLevelNeed[i]);
            ListItem[i].CheckItem.SetActive(claimed);
        }
    }

    public void ClickReward(int ItemID)
    {
        // A repeated or early click returns here without paying.
        if (Claimed.Contains(ItemID) || ES2.Load<int>(Keysave.KeyShopLevel) < ShopLevelNeed[ItemID])
        {
            return;
        }
        GameData.instance.SavePlayerCoin(GameData.instance.GetPlayerCoin() + RewardCoin[ItemID]);
        Claimed.Add(ItemID);
        ES2.Save<int>(Claimed, Keysave.KeyArchivement);
        ResetItem();
    }
}
