/*
 * Runs one floor's juice machine. The player feeds fruit from the shared inventory into one or two
 * slots, and once every slot's requirement is met a batch of _Number juices is produced over
 * _AllTime seconds. FixedUpdate drives the countdown in fixed TimeStep ticks, and each finished
 * juice is spawned from the pool and its cash, J and exp values are added to saved totals.
 * Progress is kept per floor (LevelNum) in ES2 lists: fruit added so far, remaining batch seconds
 * and machine level. On load, saved fruit is replayed and time from FruitShopControl.REsumeTime is
 * credited before the batch resumes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SIS;
using DarkTonic.PoolBoss;
using DG.Tweening;


using UnityEngine.UI;


public class JuiceMachine : MonoBehaviour {
    [Header(".: Upgrade Info :.")]
    public int FirstUpgradePrice =100;
    public int HesoCong = 222;
    public int HesoNhan = 10;
    public int MaxLv = 10;

    /// <summary>
    /// Current machine level; loaded from "KeyMachineLv" at LevelNum and raised by UpgradeMachine.
    /// </summary>
    public  int LvOfMachine;

    [Header(".: List :.")]
    public List<int> RescFruitType;
    /// <summary>
    /// Fruit still needed per slot; counted down as fruit is added and refilled from StartRscReq
    /// when a batch ends.
    /// </summary>
    public List<int> FruitReq;
    public List<Text> FruitBtntxt;
    public List<GameObject> CheckedObj;

    public List<Image> FruitImage;
    public List<Sprite> Fruitsprite;
    [Header(".: gameobject :.")]
    public FruitClass JuiceObj;
    public GameObject SpawnPoint;
    public ParticleSystem ParComplete;

    public Button StartButton;

    public GameObject LockObj;
    public GameObject CanvasMachine;
    public Text PriceOfJuice;
    public Text LvTxt;

    [Header(".: Canvas Unlock :.")]
    public GameObject CanvasUpgrade;
    public Text UnlockText;
    public Text CoinTxt;
    public Button UpgradeBtn;
    public GameObject LockStatus;
    public Text LockText;

    [Header(".: Dotween :.")]
    public DOTweenAnimation RightMachine;
    public DOTweenAnimation circle1;
    public DOTweenAnimation circle2;
    public DOTweenAnimation leftMachine;
    public Transform LeftPercent;


    [Header(".: Time Machine :.")]
    public float _AllTime = 60.0f;
    public int _Number = 10;
    public float ResumeTime = 44.0f;
    
    /// <summary>
    /// Countdown granularity: each StartCountTime tick subtracts this much from OneTime.
    /// </summary>
    private float TimeStep = 0.05f;
    /// <summary>
    /// Seconds of ticks left before the next SaveTimeMachine write, so TimeLeft is persisted
    /// roughly once a second while running.
    /// </summary>
    private float SaveSecond = 1f;
    /// <summary>
    /// Seconds per juice (_AllTime / _Number); the fixed denominator for PercentTime and
    /// GetProduct.
    /// </summary>
    private float NewOneTime;
    /// <summary>
    /// Seconds left on the juice in progress.
    /// </summary>
    private float OneTime;
    private float PercentTime;
    /// <summary>
    /// Juices still to produce in this batch, the one in progress included; a float because the
    /// resume maths passes through fractions.
    /// </summary>
    private float NumberLeft;
    private float TimeDone;
    /// <summary>
    /// Seconds left for the whole batch; saved to "KeyLastMachineTime" and read back by the offline
    /// resume.
    /// </summary>
    private float TimeLeft;
    /// <summary>
    /// Accumulator consumed by TimeStepFc.
    /// </summary>
    private float second;
    [Header(".: Variable :.")]
    public int AddFruit;
    public static JuiceMachine _instance;
    private List<int> ListAdded = new List<int>();
    private int LoadClicked = 6;
    /// <summary>
    /// Floor index into every per-floor ES2 list used here.
    /// </summary>
    public int LevelNum;
    public Text SpawnNum;
    public Transform PercentImages;
    
    private int SpawnLeft;
    private bool StartBool;
    private bool isWorking;
    /// <summary>
    /// Copy of the initial FruitReq values, taken in Start and used to refill the slots after each
    /// batch.
    /// </summary>
    private List<int> StartRscReq;

    void Awake()
    {
        _instance = this;
    }

	void Start () {
        int Upgradeprice = FirstUpgradePrice;
        StartRscReq = new List<int>();
        isWorking = false;
        // Snapshots the requirements and resets each slot's UI. Loops over FruitReq.Count, so the
        // other per-slot lists need at least as many entries.
        for (int j = 0; j < FruitReq.Count; j++)
        {
            int TypeReq = FruitReq[j];
            StartRscReq.Add(TypeReq);

            CheckedObj[j].SetActive(false);
            FruitBtntxt[j].gameObject.SetActive(true);
            FruitImage[j].sprite = Fruitsprite[RescFruitType[j]];
        }
        CheckFruitTypeNum();
        // Upgrade Unlock Button
        StartButton.onClick.AddListener(delegate { AddRscToMachine(); });
        UpgradeBtn.onClick.AddListener(ClickUpp);
        SpawnNum.text = "[" + _Number + "]";
        second = TimeStep;
        NumberLeft = _Number;
        TimeLeft = _AllTime - TimeDone;
        // With the defaults NewOneTime = 6, OneTime = 6 and PercentTime = 100, so the bar below
        // starts at y = 5 * (1 - 1) = 0.
        NewOneTime = _AllTime / _Number;
        OneTime = NewOneTime;
        PercentTime = ((OneTime) / NewOneTime) * 100;
        SpawnNum.text = "[" + _Number + "]";
        PercentImages.localScale = new Vector3(1, 5f*(1-(PercentTime/100)),1);
        StartCoroutine(CheckAddfruit());
        
    }
    /// <summary>
    /// Restores saved state in order: replay added fruit, set the floor label, load the level and
    /// juice price, then credit offline progress.
    /// </summary>
    IEnumerator CheckAddfruit()
    {
        yield return new WaitForSeconds(0.2f);
        // The saved list must have an entry at LevelNum, otherwise the indexer throws.
        ListAdded = ES2.LoadList<int>("KeyAddedFruit");
        AddFruit = ListAdded[LevelNum];
     
        MachineInnit(LevelNum);
      
        if (AddFruit >0)
        {
            // Re-applies the stored fruit to FruitReq without touching the inventory, which was
            // already charged when the fruit was added.
            ResumeRscToMachine();
            ResetRscTxt();
        
        }
        ResetRscTxt();
        List<int> MachineListLv=new List<int>();
        MachineListLv =ES2.LoadList<int>("KeyMachineLv");
        LvOfMachine = MachineListLv[LevelNum];
        JuiceObj.JuiceLevel = MachineListLv[LevelNum];
        PriceOfJuice.text = JuiceObj.GetCashPrice().ToString();
        // Credits offline progress once the machine level is loaded, so offline rewards are priced
        // at that level.
        TimeLeftResume();
    }

    void FixedUpdate()
    {
        if (isWorking)
        {
            TimeStepFc();        
        }   
    }
    /// <summary>
    /// Ticks StartCountTime once for every TimeStep seconds of fixed time instead of every physics
    /// step, carrying the overshoot into the next step.
    /// </summary>
    void TimeStepFc()
    {   
        if (second>0)
        {
            second -= Time.fixedDeltaTime;
        }
        // With a 0.02 second fixed step, second goes 0.05, 0.03, 0.01, -0.01, so the third physics
        // step ticks once and second carries 0.04 forward.
        while (second <=0)
        {
            second += TimeStep;
            StartCountTime();
        }
    }
    /// <summary>
    /// One tick of the batch countdown. A juice spawns on the tick after OneTime reaches zero or
    /// below, and the batch is wound up on the tick after NumberLeft reaches zero.
    /// </summary>
    public void StartCountTime()
    {
        if (NumberLeft > 0)
        {

            if (OneTime>0)
            {
                OneTime -= TimeStep;
                // Remaining batch time is the queued full juices plus the current one, e.g.
                // NumberLeft 10, OneTime 5.95, NewOneTime 6 gives 9 * 6 + 5.95 = 59.95.
                TimeLeft = (NewOneTime * (NumberLeft - 1)) + OneTime;
                PercentTime = ((OneTime) / NewOneTime) * 100;
                resetTxt();
                // SaveSecond drops 0.05 per tick, so a save happens after about 21 ticks and
                // SaveTimeMachine resets it to 1.
                if (SaveSecond>=0f)
                {
                    SaveSecond -= TimeStep;
                }
                else
                {
                    SaveTimeMachine();
                }
               
            }
            else if (OneTime <=0)
            {
                // Current juice finished: count it off, restart the per-juice timer and spawn it.
                NumberLeft--;
                OneTime = NewOneTime;

                PercentTime = ((OneTime) / NewOneTime) * 100;
                SpawnJuice();
                resetTxt();
            } 
        }
        else if (NumberLeft <=0)
        {
           // Batch done: stop the animations, refill the slot requirements, go idle and zero the
           // saved remaining time so a reload does not resume a finished batch.
           leftMachine.DORewind();
           RightMachine.DORewind();
           circle1.DORewind();
           circle2.DORewind();
           circle1.gameObject.SetActive(false);
           circle2.gameObject.SetActive(false);
           LeftPercent.DORewind(true);

            for (int j = 0; j < FruitReq.Count; j++)
            {
                FruitReq[j] = StartRscReq[j];
                CheckedObj[j].SetActive(false);
                FruitBtntxt[j].gameObject.SetActive(true);
            }
            isWorking = false;
            RestartCount();
            Debug.Log("Done Spawn");
            List<float> _lastDone = ES2.LoadList<float>("KeyLastMachineTime");
            _lastDone[LevelNum] = 0f;
            ES2.Save<float>(_lastDone, "KeyLastMachineTime");
            SaveSecond = 1f;
            AutoRestart();
        }
    }
    /// <summary>
    /// When LevelControler's AutoMacine flag is on, calls AddRscToMachine AutoTabTime times; each
    /// call adds at most one fruit, and calls after the machine starts do nothing.
    /// </summary>
    void AutoRestart()
    {
       if (LevelControler._instance.AutoMacine)
		{




			for (int i=0;i<LevelControler._instance.AutoTabTime;i++){
				AddRscToMachine ();


			}

		}
    }

  /// <summary>
  /// Writes TimeLeft into this floor's entry of "KeyLastMachineTime" and restarts the one-second
  /// save countdown.
  /// </summary>
  public  void SaveTimeMachine()
    {
        List<float> _lastDone = ES2.LoadList<float>("KeyLastMachineTime");
        _lastDone[LevelNum] =TimeLeft;
        ES2.Save<float>(_lastDone, "KeyLastMachineTime");
        SaveSecond = 1f;
    }
    /// <summary>
    /// Resets to a full batch: NumberLeft = _Number and OneTime = _AllTime / _Number, so
    /// PercentTime is 100 and the bar is empty.
    /// </summary>
    public void RestartCount()
    {
        second = TimeStep;
        SaveSecond = 1f;
        NumberLeft = _Number;
        TimeLeft = _AllTime - TimeDone;
        OneTime = _AllTime / _Number;
        PercentTime = ((OneTime) / NewOneTime) * 100;
        resetDonetxt();
    }
    /// <summary>
    /// Same offline credit as TimeLeftResume, but first calls FruitShopControl.CheckTimeResume,
    /// also winds up the batch when it ended while away, and passes the updated cash and J totals
    /// to checkResumeCash. Acts only when a remaining time was saved for this floor.
    /// </summary>
    public void OutResumeCheck()
    {
         FruitShopControl._instance.CheckTimeResume();
         List <float> _lastTimeItem = ES2.LoadList<float>("KeyLastMachineTime");   
       
         if (_lastTimeItem[LevelNum] > 0)
         {
            float _resumeTime = (float)FruitShopControl._instance.REsumeTime;
            TimeLeft = _lastTimeItem[LevelNum] - _resumeTime;     
           int _Avariable = ES2.Load<int>("KeyAvariableCash");
           int _AvariableJ = ES2.Load<int>("KeyAvariableJcoin");
           int _AvariableExp = ES2.Load<int>("KeyAvariableExp");

            if (TimeLeft <= 0)
             {
               // Batch ended while away: GetProduct rounding up counts the juices left in the
               // saved time, e.g. 20 seconds at 6 per juice gives 3.33, credited as 4.
               int _Product = GetProduct(_lastTimeItem[LevelNum], true);
                _lastTimeItem[LevelNum] = 0;
                ES2.Save<float>(_lastTimeItem, "KeyLastMachineTime");     
                _Avariable += JuiceObj.GetCashPrice() * _Product;
                _AvariableJ += JuiceObj.GetJPrice() * _Product;
                _AvariableExp += JuiceObj.GetExp() * _Product;
                leftMachine.DORewind();
                RightMachine.DORewind();
                circle1.DORewind();
                circle2.DORewind();
                circle1.gameObject.SetActive(false);
                circle2.gameObject.SetActive(false);
                LeftPercent.DORewind(true);

                for (int j = 0; j < FruitReq.Count; j++)
                {
                    FruitReq[j] = StartRscReq[j];
                    CheckedObj[j].SetActive(false);
                    FruitBtntxt[j].gameObject.SetActive(true);
                }
                isWorking = false;
                RestartCount();
                Debug.Log("Done Spawn");
                SaveSecond = 1f;
                AutoRestart();
            }
             else if (TimeLeft >0)
            {
                second = TimeStep;
                // Rebuilds the countdown from TimeLeft; the same steps and examples as in
                // TimeLeftResume apply.
                NumberLeft = TimeLeft / NewOneTime;           
                if (NumberLeft -Mathf.Round(NumberLeft)==0)
                {
                    NumberLeft = NumberLeft;
                    OneTime = NewOneTime;
                }
                else
                {
                    OneTime = NumberLeft - Mathf.Round(NumberLeft);
                    if (OneTime >0)
                    {
                        NumberLeft = NumberLeft - OneTime;
                        OneTime = OneTime * NewOneTime;                
                        NumberLeft++;
                        float _DoneNum = _Number - Mathf.Round (NumberLeft);
                    }
                    else
                    {
                        OneTime = Mathf.Abs(OneTime);
                        OneTime = 1 - OneTime;
                        NumberLeft = NumberLeft - OneTime;
                        OneTime = OneTime * NewOneTime;           
                        NumberLeft++;
                        float _DoneNum = _Number - Mathf.Round(NumberLeft);
                    }
                  }
                float _NewDoneTime = _resumeTime + (NewOneTime-OneTime);
                Debug.Log("**"+ _NewDoneTime+"**"+NewOneTime+"- one -"+ OneTime);
                int _Product = GetProduct(_resumeTime, false);
                Debug.Log("*Product*" + _Product + "**"+_resumeTime);
                _Avariable += JuiceObj.GetCashPrice() * _Product;
                _AvariableJ += JuiceObj.GetJPrice() * _Product;
                _AvariableExp += JuiceObj.GetExp() * _Product;
                PercentTime = ((OneTime) / NewOneTime)*100;
                resetTxt();
                SetReplay();
            }
             FruitShopControl._instance.checkResumeCash(_Avariable, _AvariableJ);
            ES2.Save<int>(_Avariable, "KeyAvariableCash");
            ES2.Save<int>(_AvariableJ, "KeyAvariableJcoin");
            ES2.Save<int>(_AvariableExp, "KeyAvariableExp");
        }
    }
    /// <summary>
    /// Subtracts FruitShopControl.REsumeTime from this floor's saved remaining batch time and adds
    /// the resulting juices' cash, J and exp to the saved totals; returns at once when no time was
    /// saved. If time remains, it rebuilds the countdown and restarts the machine through
    /// SetReplay.
    /// </summary>
    public void TimeLeftResume()
    {
        
        List<float> _lastTimeItem = ES2.LoadList<float>("KeyLastMachineTime");

        if (_lastTimeItem[LevelNum] <= 0)
        {
            return;
          
        }

        float _resumeTime = (float)FruitShopControl._instance.REsumeTime;
        TimeLeft = _lastTimeItem[LevelNum] - _resumeTime;
        int _Avariable = ES2.Load<int>("KeyAvariableCash");
        int _AvariableJ = ES2.Load<int>("KeyAvariableJcoin");
        int _AvariableExp = ES2.Load<int>("KeyAvariableExp");

        if (TimeLeft <= 0)
        {

            // GetProduct rounding up counts the juices that were left in the saved time, e.g. 20
            // seconds at 6 per juice gives 3.33, credited as 4.
            int _Product = GetProduct(_lastTimeItem[LevelNum], true);
            _lastTimeItem[LevelNum] = 0;
            ES2.Save<float>(_lastTimeItem, "KeyLastMachineTime");
            _Avariable += JuiceObj.GetCashPrice() * _Product;
            _AvariableJ += JuiceObj.GetJPrice() * _Product;
            _AvariableExp += JuiceObj.GetExp() * _Product;

        }
        else if (TimeLeft > 0)
        {
            second = TimeStep;
            // With NewOneTime 6: TimeLeft 20 gives 3.33, so NumberLeft 4 and OneTime 2 (3 * 6 + 2
            // = 20); TimeLeft 22 gives 3.67, so NumberLeft 4 and OneTime 4; TimeLeft 18 gives
            // exactly 3 with OneTime 6.
            NumberLeft = TimeLeft / NewOneTime;
            if (NumberLeft - Mathf.Round(NumberLeft) == 0)
            {
                NumberLeft = NumberLeft;
                OneTime = NewOneTime;
            }
            else
            {
                // Fraction above the nearest whole number: remove it, turn it into seconds for the
                // current juice and count that partial juice in NumberLeft.
                OneTime = NumberLeft - Mathf.Round(NumberLeft);
                if (OneTime > 0)
                {
                    NumberLeft = NumberLeft - OneTime;
                    OneTime = OneTime * NewOneTime;
                    NumberLeft++;
                    float _DoneNum = _Number - Mathf.Round(NumberLeft);
                }
                else
                {
                    // Mathf.Round went up here, so the true fraction is 1 minus the distance to
                    // it.
                    OneTime = Mathf.Abs(OneTime);
                    OneTime = 1 - OneTime;
                    NumberLeft = NumberLeft - OneTime;
                    OneTime = OneTime * NewOneTime;
                    NumberLeft++;
                    float _DoneNum = _Number - Mathf.Round(NumberLeft);
                }
            }
            float _NewDoneTime = _resumeTime + (NewOneTime - OneTime);
            Debug.Log("**" + _NewDoneTime + "**" + NewOneTime + "- one -" + OneTime);
            // Juices finished during the elapsed time, rounded down: 13 seconds at 6 per juice
            // gives 2.
            int _Product = GetProduct(_resumeTime, false);
            Debug.Log("*Product*" + _Product + "**" + _resumeTime);
            _Avariable += JuiceObj.GetCashPrice() * _Product;
            _AvariableJ += JuiceObj.GetJPrice() * _Product;
            _AvariableExp += JuiceObj.GetExp() * _Product;
            PercentTime = ((OneTime) / NewOneTime) * 100;
            resetTxt();
            SetReplay();
        }
        // Totals are saved in both branches.
        ES2.Save<int>(_Avariable, "KeyAvariableCash");
        ES2.Save<int>(_AvariableJ, "KeyAvariableJcoin");
        ES2.Save<int>(_AvariableExp, "KeyAvariableExp");
    }
    /// <summary>
    /// Puts the machine back into its running state after a resume: marks slots 0 and 1 filled,
    /// starts the animations (which also saves TimeLeft), sets isWorking and clears this floor's
    /// added-fruit count. Index 1 is used directly, so CheckedObj and FruitBtntxt need two entries
    /// even for single-fruit machines.
    /// </summary>
    void SetReplay()
    {

        CheckedObj[0].SetActive(true);
        FruitBtntxt[0].gameObject.SetActive(false);
        CheckedObj[1].SetActive(true);
        FruitBtntxt[1].gameObject.SetActive(false);
        SpawnFruitFc();
        CheckedObj[1].SetActive(true);
        FruitBtntxt[1].gameObject.SetActive(false);
        isWorking = true;
        AddFruit = 0;
        ListAdded[LevelNum] = 0;

        ES2.Save<int>(ListAdded, "KeyAddedFruit");
        
    } 
	/// <summary>
	/// Bar height grows with the elapsed share of the current juice, e.g. OneTime 3 of 6 gives
	/// PercentTime 50 and y = 2.5.
	/// </summary>
	void resetTxt()
    {
        SpawnNum.text = Mathf.Round (NumberLeft).ToString();
		PercentImages.localScale =new Vector3 (1, 5f * (1 - (PercentTime / 100)), 1);
        ResetRscTxt();
    }
    /// <summary>
    /// Like resetTxt but shows the full batch size in brackets, as used for an idle machine.
    /// </summary>
    public void resetDonetxt()
    {
        SpawnNum.text = "[" + _Number + "]";
        PercentImages.localScale = new Vector3(1, 5f * (1 - (PercentTime / 100)), 1);
        ResetRscTxt();
    }
    /// <summary>
    /// Converts a time span into whole juices of NewOneTime each. Exact multiples return as they
    /// are; otherwise _DoneStatus true rounds up (2.17 and 2.83 give 3, anything under 1 gives 1)
    /// and false rounds down (both give 2, under 1 gives 0).
    /// </summary>
    int GetProduct(float DoneTime,bool _DoneStatus)
    {
       int _productNum =0;
        float _product = 0;
        _product = DoneTime / NewOneTime;
        Debug.Log("DoneTime: "+ DoneTime+" -- OneTime: "+ NewOneTime + " -- product: "+ _product);
       float _returntoone = 0;

        if (_product >=1)
        {
            if (_product - Mathf.Round(_product) == 0)
            {
                _product = _product;

            }
            else
            {
               
                    _returntoone = _product - Mathf.Round(_product);
                    // Mathf.Round went down, so rounding up adds one and rounding down keeps it.
                    if (_returntoone >0) {

                        if (_DoneStatus) {
                            _product = Mathf.Round(_product);
                            _product++;
                        } else {
                            _product = Mathf.Round(_product);
                        }
                    }
                    else
                    {
                      // Mathf.Round went up, so rounding down takes one away.
                      if (_DoneStatus)
                        {
                            _product = Mathf.Round(_product);
                        }
                       else 
                        {
                            _product = Mathf.Round(_product);
                            _product--;
                        }
                    } 
                }
            }
            
        else if (_product <1)
        {
            if (_DoneStatus)
            {
               Debug.Log("asasd");
               _product = 1;
            }
            else
            {
               _product = 0;
            }
        }
       
        _productNum = (int) _product;
        return _productNum;
    }
    /// <summary>
    /// Floor labels are one-based: LevelNum 0 shows "F. 1".
    /// </summary>
    public void MachineInnit(int FloorNum)
    {
        int _NumM = FloorNum;
        _NumM++;
        LvTxt.text = "F. " + _NumM.ToString();
    }
    /// <summary>
    /// A single-fruit machine hides the second image and moves the first into its place.
    /// </summary>
    public  void CheckFruitTypeNum()
    {
       if (RescFruitType.Count==1)
       {
           FruitImage[1].gameObject.SetActive(false);
           FruitImage[0].rectTransform.anchoredPosition= new  Vector2(-0.294f,0f);
  		}
   	  	

    }
    /// <summary>
    /// Adds one fruit from the shared inventory per call while idle. Slot 0 fills first, then slot
    /// 1; each fruit raises the saved added count and lowers the slot requirement and the
    /// inventory, and the machine starts when the last slot reaches zero. Returns unchanged when
    /// the inventory holds none of the needed fruit.
    /// </summary>
    public void AddRscToMachine()
    {
        if (isWorking == false)
        {
            // The per-floor count is reloaded from save on each call and written back after every
            // change.
            ListAdded = ES2.LoadList<int>("KeyAddedFruit");
            AddFruit = ListAdded[LevelNum];
            if (RescFruitType.Count == 1)
            {
                if (FruitReq[0] > 0)
                {
                   
                    if (FruitShopControl._instance.FruitRscNum[RescFruitType[0]] <= 0) { return; }
                    AddFruit++;
                    ListAdded[LevelNum] = AddFruit;
                    ES2.Save<int>(ListAdded, "KeyAddedFruit");
                    FruitReq[0]--;
                    FruitShopControl._instance.FruitRscNum[RescFruitType[0]]--;
                    int _resum = FruitShopControl._instance.FruitRscNum[RescFruitType[0]];
                    SaveFruitList(_resum, RescFruitType[0]);
                    ResetRscTxt();
                    if (FruitReq[0] == 0)
                    {
                        // The last fruit starts production, and the added count goes back to zero
                        // because that fruit now belongs to the running batch.
                        SpawnFruitFc();     
                        CheckedObj[0].SetActive(true);
                        FruitBtntxt[0].gameObject.SetActive(false);
                        isWorking = true;
                        AddFruit = 0;
                        ListAdded[LevelNum] = 0;
                        ES2.Save<int>(ListAdded, "KeyAddedFruit");
                    }
                }
            }
            else if (RescFruitType.Count == 2)
            {
                if (FruitReq[0] > 0)
                {
                    if (FruitShopControl._instance.FruitRscNum[RescFruitType[0]] <= 0) { return; }
                    AddFruit++;
                    ListAdded[LevelNum] = AddFruit;
                    ES2.Save<int>(ListAdded, "KeyAddedFruit");
                    FruitReq[0]--;
                    FruitShopControl._instance.FruitRscNum[RescFruitType[0]]--;
                    int _resum = FruitShopControl._instance.FruitRscNum[RescFruitType[0]];
                    SaveFruitList(_resum, RescFruitType[0]);
                    ResetRscTxt();
                    if (FruitReq[0] == 0)
                    {
                      
                        // Slot 0 is full: only its tick is shown, and the machine waits for slot
                        // 1.
                        CheckedObj[0].SetActive(true);
                        FruitBtntxt[0].gameObject.SetActive(false);
                    }
                }
                else if (FruitReq[0] == 0 && FruitReq[1] > 0)
                {
                    if (FruitShopControl._instance.FruitRscNum[RescFruitType[1]] <= 0) { return; }
                    AddFruit++;
                    ListAdded[LevelNum] = AddFruit;
                    ES2.Save<int>(ListAdded, "KeyAddedFruit");
                    FruitReq[1]--;
                    FruitShopControl._instance.FruitRscNum[RescFruitType[1]]--;
                    int _resum = FruitShopControl._instance.FruitRscNum[RescFruitType[1]];
                    SaveFruitList(_resum, RescFruitType[1]);
                    ResetRscTxt();
                    if (FruitReq[1] == 0)
                    {
                        SpawnFruitFc();
                        CheckedObj[1].SetActive(true);
                        FruitBtntxt[1].gameObject.SetActive(false);
                        isWorking = true;
                        AddFruit = 0;
                        ListAdded[LevelNum] = 0;
                        ES2.Save<int>(ListAdded, "KeyAddedFruit");
                    }
                }
            }
        }
    }
    public void LockLevel()
    {
    }
    /// <summary>
    /// Writes one fruit count into "KeyListFruit" at index stt, keeping the saved inventory in step
    /// with FruitRscNum.
    /// </summary>
    public void SaveFruitList(int _fruit, int stt)
    {
        List<int> _ListNumFruit = new List<int>();
        _ListNumFruit = ES2.LoadList<int>("KeyListFruit");
        _ListNumFruit[stt] = _fruit;
        ES2.Save<int>(_ListNumFruit, "KeyListFruit");
    }
    public void UnlockLevel()
    {
    }

    /// <summary>
    /// Shows each slot's remaining need as "x" plus the count, then refreshes the shop's fruit
    /// counts.
    /// </summary>
    private void ResetRscTxt()
    {
        for (int j = 0; j < FruitReq.Count; j++)
        {
            FruitBtntxt[j].text = "x" + FruitReq[j].ToString();
            
        }
        FruitShopControl._instance.ResetFruitTxt();
    }
    /// <summary>
    /// Starts the running animations and sound and saves the current TimeLeft, so a reload right
    /// after starting can resume the batch. Callers set isWorking themselves.
    /// </summary>
    void SpawnFruitFc()
    {
        StartBool = false;
        leftMachine.DOPlay();
        RightMachine.DOPlay();
        circle1.gameObject.SetActive(true);
        circle2.gameObject.SetActive(true);
        circle1.DOPlay();
        circle2.DOPlay();
        SaveTimeMachine();
        AudioManager.instance.MachineStartAudio();

    }
    /// <summary>
    /// Produces one juice: spawns a pooled copy of JuiceObj at SpawnPoint under this machine and
    /// plays the completion effect, then adds the juice's exp, cash and J values at the saved
    /// machine level to the stored totals.
    /// </summary>
    void SpawnJuice()
    {
        Vector3 _FruitSpawnpos = SpawnPoint.transform.position;
       
        Transform _spawnNum = PoolBoss.SpawnInPool(JuiceObj.gameObject.transform, _FruitSpawnpos, Quaternion.identity);
        GameObject _Skin = _spawnNum.gameObject;
     
       _Skin.transform.parent = gameObject.transform;
        ParComplete.gameObject.SetActive(true);
        ParComplete.Play();


		// Shows the tutorial once, since the step is advanced past 2 and the condition fails
		// afterwards.
		if (ES2.Load<int>("KeyLevelPlay")==2&& ES2.Load<int>("TutorialStep")==2)
		{
			TutorialControl._instance.ShowTutorial ();
			ES2.Save<int> (ES2.Load<int>("TutorialStep") + 1, "TutorialStep");
		}


		// Plays the sound only when CurrentFloor lies between LevelNum - 1 and LevelNum + 1, e.g.
		// LevelNum 3 plays on floors 2 to 4.
		if (MoveCamera._instance.CurrentFloor <= (LevelNum + 1) && MoveCamera._instance.CurrentFloor >= (LevelNum - 1))
		{
            AudioManager.instance.JuiceDoneAudio();
        }
        FruitClass _LvFruitClass = _Skin.GetComponent<FruitClass>();
        List<int> _ListLv = ES2.LoadList<int>("KeyMachineLv");
        _LvFruitClass.JuiceLevel = _ListLv[LevelNum];
        int _Avariable = ES2.Load<int>("KeyAvariableCash");
        int _AvariableJ = ES2.Load<int>("KeyAvariableJcoin");
        int _AvariableExp = ES2.Load<int>("KeyAvariableExp");
        _AvariableExp += _LvFruitClass.GetExp();
        _Avariable += _LvFruitClass.GetCashPrice();
        _AvariableJ += _LvFruitClass.GetJPrice();
        ES2.Save<int>(_AvariableExp, "KeyAvariableExp");
        ES2.Save<int>(_Avariable, "KeyAvariableCash");
        ES2.Save<int>(_AvariableJ, "KeyAvariableJcoin");
    }
    /// <summary>
    /// Replays AddFruit fruit into the slot requirements in the same slot order as AddRscToMachine,
    /// without touching the inventory or the saved count, and starts the machine if the last slot
    /// fills.
    /// </summary>
    public void ResumeRscToMachine()
    {
        for (int i = 0; i < AddFruit; i++)
        {
            if (isWorking == false)
            {
                if (RescFruitType.Count == 1)
                {
                    if (FruitReq[0] > 0)
                    {
                        FruitReq[0]--;
                        ResetRscTxt();
                        if (FruitReq[0] == 0)
                        {
                            SpawnFruitFc();
                            Debug.Log("play");
                            CheckedObj[0].SetActive(true);
                            FruitBtntxt[0].gameObject.SetActive(false);
                            isWorking = true;
                        }
                    }
                }
                else if (RescFruitType.Count == 2)
                {
                    if (FruitReq[0] > 0)
                    {
                        FruitReq[0]--;
                        ResetRscTxt();
                        if (FruitReq[0] == 0)
                        {
                            
                            CheckedObj[0].SetActive(true);
                            FruitBtntxt[0].gameObject.SetActive(false);
                        }
                    }
                    else if (FruitReq[0] == 0 && FruitReq[1] > 0)
                    {
                        FruitReq[1]--;
                        ResetRscTxt();
                        if (FruitReq[1] == 0)
                        {
                            SpawnFruitFc();
                            CheckedObj[1].SetActive(true);
                            FruitBtntxt[1].gameObject.SetActive(false);
                            isWorking = true;
                        } } } } } }

    /// <summary>
    /// Upgrade button handler; opens LevelControler's info popup for this floor instead of
    /// upgrading directly.
    /// </summary>
    public void ClickUpp()
    {
        MachineLvUp();
    }
    /// <summary>
    /// Spends SIS "cashs" funds on one level when they cover CheckLvPrice. The price is subtracted
    /// before LvOfMachine is raised, because CheckLvPrice reads LvOfMachine and would otherwise
    /// charge the next level's price.
    /// </summary>
    public void UpgradeMachine()
    {
        int _CurrentGold = SIS.DBManager.GetFunds("cashs");
        if (_CurrentGold>=CheckLvPrice())
        {
            List<int> _LevelUpValue = ES2.LoadList<int>("KeyMachineLv");
            _LevelUpValue[LevelNum]++;
            
           
            _CurrentGold -= CheckLvPrice();
            LvOfMachine++;
            SIS.DBManager.SetFunds("cashs", _CurrentGold);      
            ES2.Save<int>(_LevelUpValue, "KeyMachineLv");
            ResetUpPrice();
        }

    }
    /// <summary>
    /// Price is FirstUpgradePrice plus, for each i below LvOfMachine, (HesoCong + HesoNhan *
    /// LvOfMachine) times 1 for i under 10, 10 for i from 10 to 20 and 30 above. With defaults,
    /// level 2 costs 100 + 2 * 242 = 584. It also sets JuiceObj's level and the juice price text.
    /// </summary>
    public int CheckLvPrice()
    {
        int _MachineValue = FirstUpgradePrice;
        JuiceObj.JuiceLevel = LvOfMachine;
        PriceOfJuice.text = JuiceObj.GetCashPrice().ToString();
        for (int i = 0; i < LvOfMachine; i++)
        {
                if(i>=10 && i<=20)
                    {
                    _MachineValue +=10* (HesoCong + (HesoNhan * LvOfMachine));
                    }
                else if(i>= 21)
                    {
                    _MachineValue += 30 * (HesoCong + (HesoNhan * LvOfMachine));
                    }
                else
                    {
                    _MachineValue += (HesoCong + (HesoNhan * LvOfMachine));
                    }
              }

        
        return _MachineValue;
    }
    public void MachineLvUp()
    {
        LevelControler._instance.ShowPopupInfo(LevelNum);
    }

    /// <summary>
    /// Shows the next upgrade price, or "Max" once the saved level reaches
    /// LevelControler.MaxMachineLevel, and refreshes the scene object named "Coin Amount" with the
    /// player's coins.
    /// </summary>
    public void ResetUpPrice()
    {
        List<int> _MchineLv = ES2.LoadList<int>("KeyMachineLv");
        if (_MchineLv[LevelNum] < LevelControler._instance.MaxMachineLevel)
        {
            CoinTxt.text = CheckLvPrice().ToString();

        }
        else
        {
            CoinTxt.text = "Max";
        }
        GameObject.Find("Coin Amount").GetComponent<Text>().text = GameData.instance.GetPlayerCoin().ToString();
    }
}
