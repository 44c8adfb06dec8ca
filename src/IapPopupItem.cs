/*
 * Stores a popup product id set through SetPopID, and on button click passes it to
 * PopupIapControl's BuyClickbyID; Awake registers the latest instance statically.
 */
using UnityEngine;
using UnityEngine.UI;
using SIS;

public class IapPopupItem : MonoBehaviour
{
    public static IapPopupItem _instance;
	public Text CoinPrice;
	public Text BonusValue;
	public GameObject Booster;
	public GameObject Dolar;
	public Text OldPrice;
	public Text CurrentPrice;
	public int PopId;
    void Awake()
    {
        _instance = this;
    }
    public void SetPopID(int ID)
    {
        PopId = ID;
    }
	public void BtnClick()
	{
		PopupIapControl._instance.BuyClickbyID(PopId);
	}
}
