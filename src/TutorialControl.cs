/*
 * Runs a saved, staged tutorial. The saved "TutorialStep" value picks which TutorialObj entry to
 * show, and that entry's TutorialList pages appear one at a time. Start shows stage 0, or shows
 * stage 1 only when "KeyLevelPlay" holds 2. NextTab reveals pages, and after the last page it
 * hides the overlay and saves the next stage. ShowTutorial sets Step to -1, so the following
 * NextTab reveals page 0.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class TutorialControl : MonoBehaviour
{
	public static TutorialControl _instance;
    public List<listTutorial> TutorialObj;
	public GameObject bgall;
	public GameObject BtnAll;
	public SceneTransition transition;
	public PopupOpener levelPopup;
	int TutorialCurrent;
	/// <summary>
	/// Page index within the current stage; it starts at 0 because Start shows page 0 directly.
	/// </summary>
	int Step;
	void Awake()
    {
		_instance = this;
		if (ES2.Exists("TutorialStep"))
		{
			TutorialCurrent = ES2.Load<int>("TutorialStep");
			Debug.Log(TutorialCurrent);
			
		}
		else
		{
			// On the first run, 0 is saved so that later loads find the key.
			ES2.Save(0, "TutorialStep");
			TutorialCurrent = 0;
		}
    }

    void Start()
	{
		if (TutorialCurrent == 0 || TutorialCurrent == 1)
        {
			if(TutorialCurrent == 1 && ES2.Load<int>("KeyLevelPlay") != 2)
            {
				return;
            }
			
            bgall.SetActive(true);
			BtnAll.gameObject.SetActive(true);
			TutorialObj[TutorialCurrent].gameObject.SetActive(true);
			for (int i = 0; i < TutorialObj[TutorialCurrent].TutorialList.Count; i++)
			{
				TutorialObj[TutorialCurrent].TutorialList[i].gameObject.SetActive(false);
			}	
			TutorialObj[TutorialCurrent].TutorialList[0].gameObject.SetActive(true);
			
		}
        else
        {
			// Any stage of 2 or more hides the overlay.
			TutorialObj[0].gameObject.SetActive(false);
			bgall.SetActive(false);
			BtnAll.gameObject.SetActive(false);
		}
		

	}
    public void NextTab()
    {
		AudioManager.instance.ButtonClickAudio();
		// Shown pages are never turned off here, so they stay stacked until the whole stage object
		// is hidden.
		if (Step == (TutorialObj[TutorialCurrent].TutorialList.Count - 1))
        {
			
			TutorialObj[TutorialCurrent].gameObject.SetActive(false);
			bgall.SetActive(false);
			BtnAll.gameObject.SetActive(false);
			// Step is not reset here. For example, finishing stage 0 at Step 2 of 3 pages leaves
			// Step at 2 until ShowTutorial sets it to -1.
			TutorialCurrent++;
			ES2.Save(TutorialCurrent, "TutorialStep");
			if(TutorialCurrent == 1)
            {
				PlayBtn();
			}
		}
		else
        {
			Step++;
			Debug.Log("dddd: " + Step);
			// Reaching the second page of stage 1 also triggers the camera and UI tweens.
			if (TutorialCurrent == 1 && Step == 1)
			{
				Debug.Log("sdasdsd: " + Step);
				MoveCamera._instance.CameraDown();
                MoveCamera._instance.FactoruUi.DOPlay();
				MoveCamera._instance.ShopUi.DORewind();
			}
			TutorialObj[TutorialCurrent].TutorialList[Step].gameObject.SetActive(true);
			Debug.Log(Step + " --- " + TutorialObj[TutorialCurrent].TutorialList.Count);
		}
		
    }

	public void ShowTutorial()
	{
		Step = -1;
		bgall.SetActive(true);
		BtnAll.gameObject.SetActive(true);
		TutorialObj[TutorialCurrent].gameObject.SetActive(true);
		for (int i = 0; i < TutorialObj[TutorialCurrent].TutorialList.Count; i++)
		{
			TutorialObj[TutorialCurrent].TutorialList[i].gameObject.SetActive(false);
		}
	}
	
	public void PlayBtn()
    {
		int current = ES2.Load<int>("KeyScreenPlay");
		LevelLoader.instance.level = current;
		LevelLoader.instance.LoadLevel(false);
		levelPopup.OpenPopup();
	}
}
