/*
 * Picks and shows a discounted pack offer. A saved purchase count chooses a tier from 0 to 4 with
 * some random spread. The tier is saved under KeyPopupNum, and checkIapItemNum fills the popup's
 * labels for that tier. At start, the popup opens by itself only outside a game, from level 5 on,
 * fewer than two times so far, and when Configure's autoPopup is not positive. The object survives
 * scene loads, and the buy methods send a pack id to the purchase manager.
 */
using UnityEngine;
using SIS;

public class PopupIapControl : MonoBehaviour {

    public static PopupIapControl _instance;
    public IapPopupItem PromoPopup;
    public bool Ingame;
    public int PopupID;
    int purchaseTime;
    int popupTime;

    int PurchaseID = 99;
    /// <summary>
    /// On first run all popup counters are seeded to 0. On later runs a tier is redrawn
    /// immediately. A copy kept from an earlier scene is replaced by this scene's one.
    /// </summary>
    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(_instance.gameObject);
        }
        _instance = this;
        if (ES2.Exists(Keysave.KeyPopupNum))
        {
            // A tier is drawn here and drawn again in Start; the Start draw is the one that gets
            // saved.
            PopupID = checkPurchaseTime();
            purchaseTime = ES2.Load<int>(Keysave.KeyPurchaseTime);
            popupTime = ES2.Load<int>(Keysave.KeyPopupTime);
        }
        else
        {
            ES2.Save<int>(0, Keysave.KeyPopupNum);
            ES2.Save<int>(0, Keysave.KeyPurchaseTime);
            ES2.Save<int>(0, Keysave.KeyPopupTime);
            ES2.Save<int>(0, Keysave.KeyLoseTime);
            PopupID = 0;
            // popupTime keeps its default 0 here, which matches the value just saved.
            purchaseTime = 0;
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);

        PromoPopup.gameObject.SetActive(false);
        // popupTime was read in Awake, before the increment below, so this check uses the count
        // from earlier sessions.
        if (ES2.Load<int>(Keysave.KeyLevelPlay) >= 5 && popupTime < 2)
        {
            if (Configure.instance.autoPopup > 0 || Ingame)
            {
                return;
            }
            // Increments the saved value, not the field.
            ES2.Save<int>(ES2.Load<int>(Keysave.KeyPopupTime) + 1, Keysave.KeyPopupTime);
            PopupID = checkPurchaseTime();
            ES2.Save<int>(PopupID, Keysave.KeyPopupNum);
            ShowIapPopup(PopupID);
        }
        else
        {
            PopupID = checkPurchaseTime();
            ES2.Save<int>(PopupID, Keysave.KeyPopupNum);
        }
    }


    public void ShowIapPopup(int pID)
    {
        // A second show while the popup is already visible is ignored.
        if (PromoPopup.gameObject.activeInHierarchy)
        {
            return;
        }
        PromoPopup.gameObject.SetActive(true);
        checkIapItemNum(pID);

    }

    public void hideIapPopup()
    {
        PromoPopup.gameObject.SetActive(false);
    }

    public void demoPopup()
    {
        ShowIapPopup(PopupID);
        Debug.Log(Ingame);
    }

    public int checkPurchaseTime()
    {
         int _purchaseTime = ES2.Load<int>(Keysave.KeyPurchaseTime);
         int _result = 0;
         // Integer Random.Range excludes the upper bound. A count of 0 gives tier 0, 1-2 give tier
         // 1 or 2, 3-4 give 2 or 3, and 5 or more give 3 or 4. A negative count reaches the
         // default and gives 0.
         if (_purchaseTime <= 5)
         {
             switch (_purchaseTime)
             {
                 case 0:
                     _result = 0;
                     break;

                 case 1:
                     _result = Random.Range(1, 3);
                     break;

                 case 2:
                     _result = Random.Range(1, 3);
                     break;

                 case 3:
                     _result = Random.Range(2, 4);
                     break;

                 case 4:
                     _result = Random.Range(2, 4);
                     break;

                 case 5:
                     _result = Random.Range(3, 5);
                     break;

                 default:
                     break;
             }
         }
         else
         {
             _result = Random.Range(3, 5);
         }
        return _result;
     }

     void checkIapItemNum(int PopUpNum)
     {
         // Tiers outside 0 to 4 leave the popup's labels as they were.
         switch (PopUpNum)
         {
             case 0:
                 PromoPopup.CoinPrice.text = "132";
                 PromoPopup.BonusValue.text = "All x2";
                 PromoPopup.Booster.SetActive(true);
                 PromoPopup.Dolar.SetActive(false);
                 PromoPopup.OldPrice.text = "$1.99";
                 PromoPopup.CurrentPrice.text = "$0.99";
                 PromoPopup.SetPopID(0);
                 break;

             case 1:
                 PromoPopup.CoinPrice.text = "780";
                 PromoPopup.BonusValue.text = "+2500";
                 PromoPopup.Booster.SetActive(false);
                 PromoPopup.Dolar.SetActive(true);
                 PromoPopup.OldPrice.text = "$9.99";
                 PromoPopup.CurrentPrice.text = "$4.99";
                 PromoPopup.SetPopID(1);
                 break;

             case 2:
                 PromoPopup.CoinPrice.text = "1680";
                 PromoPopup.BonusValue.text = "All x4";
                 PromoPopup.Booster.SetActive(true);
                 PromoPopup.Dolar.SetActive(false);
                 PromoPopup.OldPrice.text = "$19.99";
                 PromoPopup.CurrentPrice.text = "$9.99";
                 PromoPopup.SetPopID(2);
                 break;

             case 3:
                 PromoPopup.CoinPrice.text = "4500";
                 PromoPopup.BonusValue.text = "+15000";
                 PromoPopup.Booster.SetActive(false);
                 PromoPopup.Dolar.SetActive(true);
                 PromoPopup.OldPrice.text = "$49.99";
                 PromoPopup.CurrentPrice.text = "$24.99";
                 PromoPopup.SetPopID(3);
                 break;

             case 4:
                 PromoPopup.CoinPrice.text = "9000";
                 PromoPopup.BonusValue.text = "All x10";
                 PromoPopup.Booster.SetActive(true);
                 PromoPopup.Dolar.SetActive(false);
                 PromoPopup.OldPrice.text = "$99.99";
                 PromoPopup.CurrentPrice.text = "$49.99";
                 PromoPopup.SetPopID(4);
            break;
         }
     }

    public void BuyClickBtn()
    {
        if(PurchaseID > 10){
            return;
        }
        string id = "supper_pack" + PurchaseID.ToString();
		IAPManager.PurchaseProduct(id);
    }

    public void BuyClickbyID(int ID)
    {
        // Product ids are the prefix plus the number, so ID 2 requests supper_pack2; ids above 10
        // are refused.
        if (ID > 10)
        {
            return;
        }
        string id = "supper_pack" + ID.ToString();
        IAPManager.PurchaseProduct(id);
    }
}
