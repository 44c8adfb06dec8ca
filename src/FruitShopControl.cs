using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fruit shop: holds the fruit stock (Keysave.KeyListFruit) and the time the game was away
/// (REsumeTime, seconds since the saved Keysave.KeyLastPlay), and shows the stock and the
/// available cash and jcoin. KeyLastPlay is saved when the game pauses or quits.
/// </summary>
public class FruitShopControl : MonoBehaviour
{
    public static FruitShopControl _instance;
    public List<int> FruitRscNum = new List<int>();
    public double REsumeTime;

    public List<Text> FruitTxt;
    public Text CashTxt;
    public Text JcoinTxt;

    public List<CharacterControler> Character;
    public List<CharacterControler> ListCharReady;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The away time is taken at once, before the machines resume at 0.2 s; the stock is read once
    /// StartControl has filled the save, and the cash and jcoin once the machines have credited
    /// what they made while away.
    /// </summary>
    void Start()
    {
        CheckTimeResume();
        StartCoroutine(LoadFruit());
    }

    IEnumerator LoadFruit()
    {
        yield return new WaitForSeconds(0.1f);
        FruitRscNum = ES2.LoadList<int>(Keysave.KeyListFruit);
        ResetFruitTxt();
        yield return new WaitForSeconds(0.2f);
        checkResumeCash(ES2.Load<int>(Keysave.KeyAvariableCash), ES2.Load<int>(Keysave.KeyAvariableJcoin));
    }

    public void CheckTimeResume()
    {
        REsumeTime = (DateTime.Now - ES2.Load<DateTime>(Keysave.KeyLastPlay)).TotalSeconds;
    }

    public void checkResumeCash(int cash, int jcoin)
    {
        CashTxt.text = cash.ToString();
        JcoinTxt.text = jcoin.ToString();
    }

    public void ResetFruitTxt()
    {
        for (int i = 0; i < FruitTxt.Count && i < FruitRscNum.Count; i++)
        {
            FruitTxt[i].text = FruitRscNum[i].ToString();
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            ES2.Save<DateTime>(DateTime.Now, Keysave.KeyLastPlay);
        }
    }

    void OnApplicationQuit()
    {
        ES2.Save<DateTime>(DateTime.Now, Keysave.KeyLastPlay);
    }
}
