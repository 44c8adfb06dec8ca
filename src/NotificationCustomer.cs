/*
 * Shows a red badge with the number of customers whose value has reached the cap for their level.
 * 0.4 seconds after enable, it loads the saved customer levels and values and counts entries at or
 * above the cap. It shows the badge with that count, or hides it when the count is zero. A
 * customer's cap is the character's start value plus, for each level, its step times a kind
 * multiplier from 1 to 4.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class NotificationCustomer : MonoBehaviour
{
    public Text NotiTxt;
    public GameObject Red;
    public List<CharacterControler> CharList;
    public List<int> ListCustomerLv;
    public List<int> ListCustomerValue;

    void OnEnable()
    {
        StartCoroutine(delayEnable());

    }

    IEnumerator delayEnable()
    {
        yield return new WaitForSeconds(0.4f);
        ListCustomerLv = ES2.LoadList<int>(Keysave.KeyCustomerLv);
        ListCustomerValue = ES2.LoadList<int>(Keysave.KeyCustomerValue);
        // A count of zero hides the badge.
        if (GetNotification() > 0)
        {
            Red.SetActive(true);
            NotiTxt.text = GetNotification().ToString();
        }
        else
        {
            Red.SetActive(false);
        }
    }

    int GetNotification()
    {
        int _Num = 0;
        // Walks the level list; the value list and CharList are read at the same position.
        for (int i = 0; i < ListCustomerLv.Count; i++)
        {
            if (ListCustomerValue[i] >= GetMaxValue(i, ListCustomerLv[i]))
            {
                _Num++;
            }
        }
        return _Num;
    }

    int GetMaxValue(int _ID, int _Lv)
    {
        // Example: start 10, step 5, Gentleman (multiplier 2) at level 3 gives 10 + 3*5*2 = 40;
        // level 0 gives just 10.
        int _Value = CharList[_ID].StartValue;
        for (int i = 0; i < _Lv; i++)
        {
            _Value += CharList[_ID].UpValue * GetUpValue(_ID);
        }
        return _Value;
    }

    int GetUpValue(int ID)
    {
        int _a = 0;
        switch (CharList[ID].Chartype)
        {
            case CharacterControler.Kind.Common:
                _a = 1;
                break;

            case CharacterControler.Kind.Gentleman:
                _a = 2;
                break;

            case CharacterControler.Kind.Millionaire:
                _a = 3;
                break;

            case CharacterControler.Kind.Billionaire:
                _a = 4;
                break;
            // A kind not listed gets multiplier 0, so its cap stays at the start value.
            default:
                break;
        }
        return _a;       
    }
}
