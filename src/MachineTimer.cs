/*
 * Counts down a batch of _Number items produced over _AllTime seconds and shows the progress.
 * Update turns real frame time into fixed 0.05 s ticks. Each tick lowers the current item's
 * remaining time, and when that reaches zero one item is done and the per-item time starts over.
 * RestartCount begins a fresh batch, and TimeLeftResume rebuilds the state from a remaining time
 * in ResumeTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class MachineTimer : MonoBehaviour {
    

    public Text StartusTxt;
    public Text _percentTxt;
    public Text TxtTime;
    public Text TxtNumber;
    public Text TxtAllTimeLeft;

    public float _AllTime = 60;
    public int _Number = 10;

    public Transform PercentImages;

    /// <summary>
    /// Duration of one item, _AllTime / _Number; the defaults give 60 / 10 = 6 s.
    /// </summary>
    float NewOneTime;
    /// <summary>
    /// Time left on the current item, counting down from NewOneTime.
    /// </summary>
    float OneTime;
    float PercentTime;

    float NumberLeft;
    /// <summary>
    /// Not assigned here, so it stays 0 and TimeLeft starts equal to _AllTime.
    /// </summary>
    float TimeDone;
    float TimeLeft;

    float second;

    /// <summary>
    /// Total remaining seconds that TimeLeftResume spreads back into items and current-item time.
    /// </summary>
    public float ResumeTime = 44;
    float TimeStep = .05f;

    // Use this for initialization
    void Start () {
        
        second = TimeStep;
        StartusTxt.text = "Counting!";

        NumberLeft = _Number;
        TimeLeft = _AllTime - TimeDone;
        NewOneTime = _AllTime / _Number;
        OneTime = NewOneTime;

        // OneTime equals NewOneTime here, so the percentage starts at 100.
        PercentTime = (OneTime / NewOneTime) * 100;

        

        TxtTime.text = OneTime.ToString();
        TxtNumber.text = NumberLeft.ToString();
        _percentTxt.text = PercentTime.ToString()+ " %";
        TxtAllTimeLeft.text =  TimeLeft + " / " + _AllTime.ToString();

        // The bar's x scale is 1 - percent/100, growing from 0 to 1 as the current item counts
        // down.
        PercentImages.localScale = new Vector3(1- (PercentTime/100), 1, 1);
    }
	
	// Update is called once per frame
	void Update () {

        TimeStepFc();
    }

    void TimeStepFc()
    {
        // Counts down real time and advances the timer by one TimeStep for each TimeStep that
        // passed, carrying the overshoot into the next step.
        if (second > 0)
        {
            second -= Time.deltaTime;
        }
        // A long frame can cover several ticks. Starting from 0.05, a 0.12 s frame leaves -0.07,
        // runs two ticks and carries 0.03 into the next frame.
        while (second <= 0)
        {
            second += TimeStep;
            StartCountTime();
        }
    }

    public void StartCountTime()
    {
        if (NumberLeft > 0)
        {
            
            if (OneTime > 0)
            {
                OneTime -= TimeStep;
                // With NewOneTime 6, 10 items left and OneTime 5.95, the total left is 6 × 9 +
                // 5.95 = 59.95.
                TimeLeft = (NewOneTime * (NumberLeft-1)) + OneTime;

                PercentTime = (OneTime / NewOneTime) * 100;

                resetTxt();
            }
            else if(OneTime <= 0)
            {
                // Finishing an item uses a whole tick without subtracting time, then refills
                // OneTime.
                NumberLeft -= 1;
                OneTime = NewOneTime;
                PercentTime = (OneTime / NewOneTime) * 100;

                resetTxt();
            }
        }
        else if (NumberLeft <= 0)
        {
            StartusTxt.text = "Done!";
        }   
    }

    public void RestartCount()
    {
        
        second = TimeStep;
        StartusTxt.text = "Counting!";

        NumberLeft = _Number;
        TimeLeft = _AllTime - TimeDone;
        // NewOneTime is not recomputed here, so the percentage still uses the value from Start.
        OneTime = _AllTime / _Number;
        PercentTime = (OneTime / NewOneTime) * 100;

        resetTxt();
    }

    public void TimeLeftResume()
    {
        TimeLeft = ResumeTime;
        StartusTxt.text = "Resume!";
        second = TimeStep;

        // For example, ResumeTime 44 with NewOneTime 6 gives 7.333. The fraction 0.333 becomes
        // OneTime 2 and NumberLeft 8, since 7 × 6 + 2 = 44.
        NumberLeft = TimeLeft / NewOneTime;

        if (NumberLeft - Mathf.Round(NumberLeft) == 0)
        {
            NumberLeft = NumberLeft;
            OneTime = NewOneTime;
        }
        else
        {
            OneTime = NumberLeft - Mathf.Round(NumberLeft);

            if (OneTime > 0)
            {
                NumberLeft = NumberLeft - OneTime;
                OneTime =  OneTime * NewOneTime;
                NumberLeft += 1;
                float o = _Number - Mathf.Round(NumberLeft);
                Debug.Log(o);
            }
            else
            {
                // Here the value rounded up. For example, 46 / 6 = 7.667 rounds to 8, giving
                // -0.333, which becomes 0.667, then NumberLeft 8 and OneTime 4 (7 × 6 + 4 = 46).
                OneTime = Mathf.Abs(OneTime);
                OneTime =  1 - OneTime;
                NumberLeft = NumberLeft - OneTime;
                OneTime = OneTime * NewOneTime;
                NumberLeft += 1;

                float o = _Number - Mathf.Round(NumberLeft);
                Debug.Log(o);
            }
                           
        }

        PercentTime = (OneTime / NewOneTime) * 100;

        Debug.Log(PercentTime + "per2");

        resetTxt();
    }

   

    public void ProductResume()
    {
        
    }

    void resetTxt()
    {
        // Every label shows rounded values, so fractional seconds and percentages are hidden.
        TxtTime.text = Mathf.Round(OneTime).ToString();
        TxtNumber.text = Mathf.Round(NumberLeft).ToString();
        _percentTxt.text = Mathf.Round(PercentTime).ToString() + " %";
        TxtAllTimeLeft.text = Mathf.Round(TimeLeft) + " / " + _AllTime.ToString();

        PercentImages.localScale = new Vector3(1-(PercentTime/100), 1, 1);
    }
}
