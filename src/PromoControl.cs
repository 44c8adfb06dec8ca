/*
 * Fills a pack offer popup from the tier last saved under KeyPopupNum and buys that pack on
 * request. The tier is read once in Start. If a tier is saved later in the same scene, it is not
 * shown until the object starts again. The labels and prices for each tier are the same ones
 * PopupIapControl sets, so the two switches must be edited together.
 */
using UnityEngine;
using SIS;

public class PromoControl : MonoBehaviour
{

    public static PromoControl _instance;
    public IapPopupItem PromoPopup;
    int popupID;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Relies on KeyPopupNum having been saved already, which PopupIapControl does on first run
        // and at each Start.
        popupID = ES2.Load<int>(Keysave.KeyPopupNum);
        checkIapItemNum(popupID);
    }

    void checkIapItemNum(int PopUpNum)
    {
        // Tiers outside 0 to 4 leave the labels unchanged.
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

    public void BuyClickbyID()
    {
        // Buys the tier that was read in Start; for example, tier 3 requests supper_pack3. Unlike
        // PopupIapControl, this method has no upper-bound check.
        string id = "supper_pack" + popupID.ToString();
        IAPManager.PurchaseProduct(id);
    }

    /// <summary>
    /// Hides this whole object rather than only the popup item.
    /// </summary>
    public void HideIap()
    {
        gameObject.SetActive(false);
    }
}
