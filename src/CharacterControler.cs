using UnityEngine;

/// <summary>
/// One customer type: its kind, name, icon, value needed per level, tips and level-up price steps.
/// </summary>
public class CharacterControler : MonoBehaviour
{
    public enum Kind { Common, Gentleman, Millionaire, Billionaire }

    public Kind Chartype;
    public string CharName;
    public Sprite CharIcon;

    [Header(".: Value :.")]
    public int StartValue = 2;
    public int UpValue = 1;

    [Header(".: Tip :.")]
    public int CashTip = 5;
    public int UpTip = 2;
    public int JcoinTip = 1;

    [Header(".: Price :.")]
    public int CharPrice = 100;
    public int HesoCong = 20;
    public int HesoNhan = 10;
}
