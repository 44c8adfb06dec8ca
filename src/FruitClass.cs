using UnityEngine;

/// <summary>
/// Values of one juice. The cash price rises by AddPrice for each JuiceLevel, so the machine popup
/// can show "price -> price + AddPrice".
/// </summary>
public class FruitClass : MonoBehaviour
{
    public int JuiceLevel;
    public int CashPrice = 5;
    public int AddPrice = 2;
    public int JPrice = 1;
    public int Exp = 1;

    public int GetCashPrice()
    {
        return CashPrice + AddPrice * JuiceLevel;
    }

    public int GetJPrice()
    {
        return JPrice;
    }

    public int GetExp()
    {
        return Exp;
    }
}
