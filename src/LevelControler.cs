/*
 * Keeps each juice machine's lock, buy and upgrade state in step with two saved values: the
 * per-machine level list under "KeyMachineLv" and the shop level under "KeyShopLevel". Shortly
 * after start, NewWaitAndLock sorts every machine into one of three states: owned, ready to buy
 * (through LockClose) or still locked. UpLv spends the "cashs" funds to raise a machine's saved
 * level by one. It then schedules a gift check and the delayed unlock visuals, and moves the
 * camera. CallPopup fills the shared MachineUpUi popup for one machine. A persisted auto mode
 * under "KeyAuto" feeds resources to owned machines.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelControler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so LevelUnlock and MachineUpUi can reach this controller once their own Start
    /// runs.
    /// </summary>
    public static LevelControler _instance;
    /// <summary>
    /// Index i stands for one machine everywhere: the saved "KeyMachineLv" list,
    /// LevelUnlock.UnlockMachine and UpgradeUi.CupSprite. Each of these lists must have at least as
    /// many entries as this one, or the loops below index out of range.
    /// </summary>
    public List<JuiceMachine> JuiceMachine;
    public ParticleSystem ParUmlock;
    public MachineUpUi UpgradeUi;

    public int OpenedLevel=3;
    /// <summary>
    /// Overwritten at startup with the highest index whose saved level is above 0. For example,
    /// saved levels [1,2,0] leave it at 1.
    /// </summary>
    public int LvNum = 2;
    /// <summary>
    /// Compared with the saved level in UpLv, and with LvOfMachine when choosing between a price
    /// label and "Max".
    /// </summary>
    public int MaxMachineLevel = 3;
    public bool AutoMacine;
    [Header(".: Control :.")]
    public int AutoTabTime = 10;
    public UnityEngine.UI.Image AutoToggle;

    /// <summary>
    /// Set on pause, so the resume branch only runs after a pause has actually been seen.
    /// </summary>
    private bool OutInt;

    void Awake()
    {
        _instance = this;    
    }


    void Start()
    {
        // The unlock particle stays hidden until the first successful UpLv turns it on.
        ParUmlock.gameObject.SetActive(false);
        StartCoroutine(NewWaitAndLock());

        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Debug.Log("Pause");
            OutInt = true;
            
        }
        else
        {
            // A resume with no recorded pause does nothing.
            if (OutInt == false)
                return;

            Debug.Log("Resume34");
            
            List<int> MachineListLv = new List<int>();
            MachineListLv = ES2.LoadList<int>("KeyMachineLv");

            for (int i = 0; i < JuiceMachine.Count; i++)
            {

                // Returns at the first machine whose saved level is 0. Machines after it get no
                // OutResumeCheck, and OutInt stays true for the next resume.
                if (MachineListLv[i] == 0)
                    return;

                JuiceMachine[i].OutResumeCheck();

                Debug.Log("Resume "+i);
            
            }

            OutInt = false;
        }
           
    }

    IEnumerator NewWaitAndLock()
    {
        // Waits 0.3 s before reading saved data; LevelUnlock._Instance must be assigned by then.
        yield return new WaitForSeconds(.3f);

        List<int> MachineListLv = new List<int>();
        MachineListLv = ES2.LoadList<int>("KeyMachineLv");

        List<int> _lvList = new List<int>();
        _lvList = LevelUnlock._Instance.UnlockMachine;

        int NowSHopLv = ES2.Load<int>("KeyShopLevel");

        for (int i = 0; i < JuiceMachine.Count; i++)
        {

            // Saved level above 0 means the machine is owned: show its canvas and upgrade button,
            // and the price or "Max".
            if (MachineListLv[i] > 0)
            {
                JuiceMachine[i].LockObj.SetActive(false);
                JuiceMachine[i].CanvasMachine.SetActive(true);

                // The third child of each machine transform is the object toggled here, so every
                // machine hierarchy needs at least three children.
                GameObject _DeltaDemoObj = JuiceMachine[i].transform.GetChild(2).gameObject;
                if (_DeltaDemoObj.activeInHierarchy == false)
                {
                    _DeltaDemoObj.SetActive(true);
                }

                JuiceMachine[i].UpgradeBtn.gameObject.SetActive(true);
                JuiceMachine[i].LockStatus.SetActive(false);
                JuiceMachine[i].UnlockText.text = ("Upgrade");

                if (JuiceMachine[i].LvOfMachine < MaxMachineLevel)
                {
                    JuiceMachine[i].CoinTxt.text = JuiceMachine[i].CheckLvPrice().ToString();
                }
                else
                {
                    JuiceMachine[i].CoinTxt.text = "Max";
                }

                LvNum = i;

            }
            else
            {
                // Not owned, but the shop level has reached the threshold. For example, shop level
                // 5 with UnlockMachine[i] = 4 goes to LockClose and shows "Buy Machine"; with
                // threshold 6 the machine stays locked.
                if (NowSHopLv >= _lvList[i])
                {
                    LockClose(i);
                }
                else
                {

                    JuiceMachine[i].LockObj.SetActive(true);
                    JuiceMachine[i].CanvasMachine.SetActive(false);

                    JuiceMachine[i].UpgradeBtn.gameObject.SetActive(false);
                    JuiceMachine[i].LockStatus.SetActive(true);
                    JuiceMachine[i].UnlockText.text = ("  ");
                    JuiceMachine[i].CoinTxt.text = "  ";

                    GameObject _DeltaDemoObj = JuiceMachine[i].transform.GetChild(2).gameObject;
                    _DeltaDemoObj.SetActive(false);
                }
            }
        }
        // Writes each machine's required bar level into its lock label.
        CheckLvReQ();

        // On first run the key does not exist, so it is created as false and auto mode starts off.
        if (ES2.Exists("KeyAuto"))
        {
            AutoMacine = ES2.Load<bool>("KeyAuto");
            Debug.Log("vao 11");
        }
        else
        {
            ES2.Save<bool>(false, "KeyAuto");
            AutoMacine = false;
            Debug.Log("vao 21");
        }

        AutoToggle.gameObject.SetActive(AutoMacine);
        // If the loaded setting is on, owned machines are fed once immediately.
        AutoMachineFc();
    }

    /// <summary>
    /// Flips auto mode and saves it. Only switching it on triggers an immediate AutoMachineFc feed.
    /// </summary>
    public void SetAuto()
    {
        if (AutoMacine == true)
        {
            AutoMacine = false;
            ES2.Save<bool>(false, "KeyAuto");
        }
        else
        {
            AutoMacine = true;
            ES2.Save<bool>(true, "KeyAuto");
            AutoMachineFc();
        }

        AutoToggle.gameObject.SetActive(AutoMacine);
    }

    public void AutoMachineFc()
    {
        if (AutoMacine == true)
        {
            for (int i = 0; i < JuiceMachine.Count; i++)
            {
                List<int> MachineListLv = new List<int>();
                MachineListLv = ES2.LoadList<int>("KeyMachineLv");

                // Only machines with a saved level above 0 are fed.
                if (MachineListLv[i] > 0)
                {
                    for (int y = 0; y < AutoTabTime; y++)
                    {
                        JuiceMachine[i].AddRscToMachine();
                    }
                }
            }
        }
        else
        {
          
        }
       
    }

    /// <summary>
    /// Puts a machine into the purchasable state: lock and canvas hidden, upgrade button shown with
    /// "Buy Machine" and its current price. Called from NewWaitAndLock and from
    /// LevelUnlock.WaitToUnlock, with the machine index.
    /// </summary>
    public void LockClose(int LvReady)
    {
        JuiceMachine[LvReady].LockObj.SetActive(false);
        JuiceMachine[LvReady].CanvasMachine.SetActive(false);
        GameObject _DeltaDemoObj = JuiceMachine[LvReady].transform.GetChild(2).gameObject;
        _DeltaDemoObj.SetActive(false);

        JuiceMachine[LvReady].UpgradeBtn.gameObject.SetActive(true);
        JuiceMachine[LvReady].LockStatus.SetActive(false);
        JuiceMachine[LvReady].UnlockText.text = ("Buy Machine");

        JuiceMachine[LvReady].CoinTxt.text = JuiceMachine[LvReady].CheckLvPrice().ToString();
    }

    public void ShowPopupInfo(int _Lvnum)
    {
        CallPopup(_Lvnum);
        
    }

    /// <summary>
    /// Buys a level-0 machine or upgrades an owned one. Both go through the same check: saved level
    /// below MaxMachineLevel and cash at least CheckLvPrice().
    /// </summary>
    public void UpLv(int _Lvnum)
    {
        int cash = SIS.DBManager.GetFunds("cashs");

        
        List<int> MachineListLv = new List<int>();
        MachineListLv = ES2.LoadList<int>("KeyMachineLv");

        if (MachineListLv[_Lvnum] < MaxMachineLevel && cash >= JuiceMachine[_Lvnum].CheckLvPrice())
        {
            List<int> MachineListLvP1 = new List<int>();
            MachineListLvP1 = ES2.LoadList<int>("KeyMachineLv");

            // Raises only this machine's entry in the freshly loaded list, then saves the whole
            // list back.
            MachineListLvP1[_Lvnum] = MachineListLvP1[_Lvnum] + 1;

            // The price is read before ResetUpPrice runs below, so the charge is the pre-upgrade
            // price.
            cash = cash - JuiceMachine[_Lvnum].CheckLvPrice();

            JuiceMachine[_Lvnum].LvOfMachine++;
            
            SIS.DBManager.SetFunds("cashs", cash);

            ES2.Save<int>(MachineListLvP1, "KeyMachineLv");
            // Receives the updated list, so the gift check sees the new level.
            StartCoroutine(CheckMachineUpGift(MachineListLvP1,_Lvnum));

            JuiceMachine[_Lvnum].ResetUpPrice();

            AudioManager.instance.ButtonClickAudio();

            // Unlock visuals follow 1.5 s later, while the particle and camera move start now.
            StartCoroutine(WatAndUnlock(_Lvnum));

            // The camera floor is the machine index plus 2; machine 0 moves to floor 2.
            MoveCamera._instance.CameraMoveToNew(_Lvnum+2);

            // set reset machine
            JuiceMachine[_Lvnum].JuiceObj.JuiceLevel = MachineListLvP1[_Lvnum];
            // The displayed juice price is taken after JuiceLevel has been set to the new level.
            JuiceMachine[_Lvnum].PriceOfJuice.text = JuiceMachine[_Lvnum].JuiceObj.GetCashPrice().ToString();

            ParUmlock.gameObject.SetActive(true);
            ParUmlock.Play();
            UpgradeUi.gameObject.SetActive(false);

            Transform tra = JuiceMachine[_Lvnum].transform;
            // Keeps the particle's x, puts it 0.39 units below the machine and sets z to 0.
            ParUmlock.transform.position = new Vector3(ParUmlock.transform.position.x, tra.position.y - 0.39f, 0);
        }
    }

    /// <summary>
    /// Fills each machine's lock text from LevelUnlock.UnlockMachine using the same index.
    /// </summary>
    public void CheckLvReQ()
    {
        List<int> _lvList = new List<int>();
        _lvList = LevelUnlock._Instance.UnlockMachine;

        for (int i = 0; i < JuiceMachine.Count; i++)
        {
            JuiceMachine[i].LockText.text = ("Bar Lv: " + _lvList[i]);
        }
    }

    /// <summary>
    /// After 2 s, shows a gift only when the machine just upgraded is index 1, 4, 6, 9 or 12 and
    /// its level is now exactly 1, passing gift numbers 1 to 5 in that order. Every check reads its
    /// list entry first, so the list needs at least 13 entries.
    /// </summary>
    IEnumerator CheckMachineUpGift(List<int> deltaListLv, int currentLv)
    {
        Debug.Log(currentLv + "-----");

        yield return new WaitForSeconds(2f);

        if (deltaListLv[1] == 1 && currentLv == 1)
        {
            GiftLevelControl._instance.ShowGift(3, 10,1);
        }

        if (deltaListLv[4] == 1 && currentLv == 4)
        {
            GiftLevelControl._instance.ShowGift(3, 10,2);
        }

        if (deltaListLv[6] == 1 && currentLv == 6)
        {
            GiftLevelControl._instance.ShowGift(3, 10,3);
        }

        if (deltaListLv[9] == 1 && currentLv == 9)
        {
            GiftLevelControl._instance.ShowGift(3, 10,4);
        }

        if (deltaListLv[12] == 1 && currentLv == 12)
        {
            GiftLevelControl._instance.ShowGift(3, 10,5);
        }


    }

    /// <summary>
    /// Delayed second half of UpLv: reveals the machine's canvas and child object, plays the
    /// level-up sound and resets the button to "Upgrade".
    /// </summary>
    IEnumerator WatAndUnlock(int _lv)
    {
        yield return new WaitForSeconds(1.5f);

        JuiceMachine[_lv].LockObj.SetActive(false);
        JuiceMachine[_lv].CanvasMachine.SetActive(true);

        GameObject _DeltaDemoObj = JuiceMachine[_lv].transform.GetChild(2).gameObject;

        if (_DeltaDemoObj.activeInHierarchy == false)
        {
            _DeltaDemoObj.SetActive(true);
        }

        AudioManager.instance.MachineLevelUpAudio();

        JuiceMachine[_lv].UpgradeBtn.gameObject.SetActive(true);
        JuiceMachine[_lv].LockStatus.SetActive(false);
        JuiceMachine[_lv].UnlockText.text = ("Upgrade");

        JuiceMachine[_lv].ResetUpPrice();

    }



    private void CallPopup(int i)
    {
        
        List<int> MachineListLv = new List<int>();
        MachineListLv = ES2.LoadList<int>("KeyMachineLv");

        UpgradeUi.PopID = i;

        // The name shows a one-based number, so machine 0 appears as "JuiceMachine 1".
        int newNumPop = i + 1;
        
        UpgradeUi.gameObject.SetActive(true);
        UpgradeUi.NameTxt.text = ("JuiceMachine "+ newNumPop);
        UpgradeUi.CupImage.sprite = UpgradeUi.CupSprite[i];
        UpgradeUi.LvTxt.text = ("Lv "+ MachineListLv[i]);

        // One resource type hides the second slot. Any other count shows both, and reads entries 0
        // and 1 of RescFruitType and FruitReq.
        if (JuiceMachine[i].RescFruitType.Count == 1)
        {
            
            UpgradeUi.Res1.sprite = UpgradeUi.Resc[JuiceMachine[i].RescFruitType[0]];
            UpgradeUi.Res2.gameObject.SetActive(false);
            UpgradeUi.NumRes1.text = "x" + JuiceMachine[i].FruitReq[0];

        }
        else
        {
            //set image
            UpgradeUi.Res2.gameObject.SetActive(true);
            

            UpgradeUi.Res1.sprite = UpgradeUi.Resc[JuiceMachine[i].RescFruitType[0]];
            UpgradeUi.Res2.sprite = UpgradeUi.Resc[JuiceMachine[i].RescFruitType[1]];


            UpgradeUi.NumRes1.text = "x" + JuiceMachine[i].FruitReq[0];
            UpgradeUi.NumRes2.text = "x" + JuiceMachine[i].FruitReq[1];
        }

        // For example, _AllTime 90 gives 1.5, shown as "1.5 m", while _AllTime 45 gives 0.75,
        // below 1, so the raw 45 is shown as "45 s".
        double _timerCoount = JuiceMachine[i]._AllTime / 60f;
        string _str = " s";
        if (_timerCoount < 1)
        {
            _timerCoount = JuiceMachine[i]._AllTime;
            _str = " s";
        }
        else
        {
            _timerCoount = System.Math.Round(_timerCoount, 2);
            _str = " m";
        }
        
        // Batch value is the current juice price times the number of units the machine makes.
        int allPrice = JuiceMachine[i].JuiceObj.GetCashPrice() * JuiceMachine[i]._Number;

        UpgradeUi.TimeTxt.text = ("Time: "+ _timerCoount + _str);
        UpgradeUi.ValueTxt.text = "Value: " + JuiceMachine[i]._Number;

        // The next price is the current cash price plus AddPrice, shown as "current -> next".
        int _Richprice = JuiceMachine[i].JuiceObj.AddPrice + JuiceMachine[i].JuiceObj.GetCashPrice();
        UpgradeUi.OnePricetxt.text = "Price: " + JuiceMachine[i].JuiceObj.GetCashPrice() + " -> " + _Richprice;
        UpgradeUi.AllPriceTxt.text = ("All Price: ") + allPrice;

        UpgradeUi.UpTxt.text = JuiceMachine[i].CheckLvPrice().ToString();


        // Uses LvOfMachine, not the saved list, to decide between an active button with a price
        // and a disabled "Max".
        if (JuiceMachine[i].LvOfMachine < MaxMachineLevel)
        {
            Debug.Log(JuiceMachine[i].LvOfMachine);
            UpgradeUi.UpBtn.interactable = true;
            UpgradeUi.UpTxt.text = JuiceMachine[i].CheckLvPrice().ToString();
        }
        else
        {
            UpgradeUi.UpBtn.interactable = false;
            UpgradeUi.UpTxt.text = "Max";
        }
        
    }

























}
