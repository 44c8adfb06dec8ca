/*
 * Shows a four-second banner when the farmer feature grants an item, and does nothing while the
 * saved KeyFarmer value is 0. On start outside a game, if the one-time booster flag is set, it
 * adds one random booster through GameData and clears the flag. AddListFruit adds juice to one
 * saved fruit slot picked by RandomJuice, whose odds widen as more machines are unlocked. The last
 * instance to wake is kept in a static field for other scripts to call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupFarmer : MonoBehaviour
{
    public static PopupFarmer _instance;
    public List<Sprite> ListJuiceSprite;
    public List<Sprite> listBooster;
    public bool Ingame;
    public Image ImageSprite;
    public Text AddText;
    public GameObject TitleFarmer;

    void Awake()
    {
        _instance = this;

    }

    void Start()
    {
        if (ES2.Load<int>(Keysave.KeyFarmer) == 0)
        {
            return;
        }
        StartCoroutine(WaitAndShow());
    }

    IEnumerator WaitAndShow()
    {
        yield return new WaitForSeconds(1f);
        // The flag is saved false right after, so the booster gift is given once until something
        // sets it true again.
        if (!Ingame && ES2.Load<bool>(Keysave.KeyPopUpBooster))
        {
            AudioManager.instance.CashPopAudio();
            // One index picks both the booster type and its sprite, so listBooster order must
            // match cases 0 to 4 of upgradeBooster.
            int _a = Random.Range(0, listBooster.Count);
            upgradeBooster(1, _a);
            TitleFarmer.SetActive(true);
            ImageSprite.sprite = listBooster[_a];
            AddText.text = "+1";
            ES2.Save<bool>(false, Keysave.KeyPopUpBooster);
            StartCoroutine(WaitAndHide());
        }
    }

    void upgradeBooster(int MyBooster, int Num)
    {
        switch (Num)
        {
            case 0:
                GameData.instance.SaveSingleBreaker(GameData.instance.GetSingleBreaker() + MyBooster);
                break;

            case 1:
                GameData.instance.SaveRowBreaker(GameData.instance.GetRowBreaker() + MyBooster);
                break;

            case 2:
                GameData.instance.SaveColumnBreaker(GameData.instance.GetColumnBreaker() + MyBooster);
                break;

            case 3:
                GameData.instance.SaveRainbowBreaker(GameData.instance.GetRainbowBreaker() + MyBooster);
                break;

            case 4:
                GameData.instance.SaveOvenBreaker(GameData.instance.GetOvenBreaker() + MyBooster);
                break;
            // An index outside 0 to 4 grants nothing, though the banner still shows.
            default:
                break;
        }
    }

    public void AddListFruit(int NumAdd)
    {
        if (ES2.Load<int>(Keysave.KeyFarmer) == 0)
        {
            return;
        }

        int _id = RandomJuice();
        List<int> ListJuice = ES2.LoadList<int>(Keysave.KeyListFruit);
        // Loads, edits and saves back the whole list; the chosen index must be below its length,
        // and six slots are seeded at startup.
        ListJuice[_id] += NumAdd;
        ES2.Save<int>(ListJuice, Keysave.KeyListFruit);
        TitleFarmer.SetActive(true);
        ImageSprite.sprite = ListJuiceSprite[_id];
        AddText.text = "+" + NumAdd;
        StartCoroutine(WaitAndHide());
    }

    IEnumerator WaitAndHide()
    {
        yield return new WaitForSeconds(4f);
        TitleFarmer.SetActive(false);
    }

    int RandomJuice()
    {
        int _result = 0;
        List<int> ListMachine = ES2.LoadList<int>(Keysave.KeyMachineLv);
        int _SkipMachine = 0;

        // Counts machines at level 0 from the end of the list backwards, stopping at the first
        // unlocked one, so a locked machine placed before an unlocked one is not counted.
        for (int i = ListMachine.Count - 1; i >= 0; i--)
        {
            if (ListMachine[i] == 0)
            {
                _SkipMachine++;
            }
            else
            {
                break;
            }
        }
        // Turns that count into the position just past the last unlocked machine; for example,
        // levels [1,2,0,0] give 2.
        _SkipMachine = ListMachine.Count - _SkipMachine;
        int _Max = 40;

        // More unlocked machines raise the bound and open higher slots. With 0 or 1 machines, rand
        // is 0..39, so only slot 0. With 2 to 4 machines, rand is 0..59, so slots 0 and 1. Counts
        // above 15 keep the default 40.
        if (_SkipMachine <= 1)
        {
            _Max = 40;
        }
        else if (_SkipMachine >= 2 && _SkipMachine <= 4)
        {
            _Max = 60;
        }
        else if (_SkipMachine >= 5 && _SkipMachine <= 6)
        {
            _Max = 75;
        }
        else if (_SkipMachine >= 7 && _SkipMachine <= 9)
        {
            _Max = 85;
        }
        else if (_SkipMachine >= 10 && _SkipMachine <= 12)
        {
            _Max = 94;
        }
        else if (_SkipMachine >= 13 && _SkipMachine <= 15)
        {
            _Max = 100;
        }

        Debug.Log("max " + _Max);

        // Integer Random.Range excludes _Max, so with _Max 100 rand tops out at 99 and slot 5
        // covers 95-99.
        int rand = Random.Range(0, _Max);
        if (rand >= 0 && rand <= 40)
        {
            _result = 0;
        }
        else if (rand >= 41 && rand <= 60)
        {
            _result = 1;
        }
        else if (rand >= 61 && rand <= 75)
        {
            _result = 2;
        }
        else if (rand >= 76 && rand <= 85)
        {
            _result = 3;
        }
        else if (rand >= 86 && rand <= 94)
        {
            _result = 4;
        }
        else if (rand >= 95 && rand <= 100)
        {
            _result = 5;
        }

        return _result;
    }
}
