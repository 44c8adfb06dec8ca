using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin shop screen; shows the player's coins on its label.
/// </summary>
public class ShopManager : MonoBehaviour
{
    public static ShopManager instance;
    public Text coinAmountLabel;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UpdateCoinAmountLabel();
    }

    public void UpdateCoinAmountLabel()
    {
        coinAmountLabel.text = GameData.instance.GetPlayerCoin().ToString();
    }
}
