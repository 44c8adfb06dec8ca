/*
 * Drives a per-character list UI. It loads each character's level and collected value from the ES2
 * keys "KeyCustomerLv" and "KeyCustomerValue". It fills the matching ListUi row with name, icon,
 * level, tip and progress text, and offers a level-up purchase once the value reaches that level's
 * target. Row i, CharList[i] and entry i of both saved lists are matched by index, so each loaded
 * list needs at least CharList.Count entries. Purchases spend the "cashs" fund through
 * SIS.DBManager and save both lists, then ResetList reloads them from storage and redraws every
 * row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIListControler : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other components can reach the list; the last instance to wake is the one
	/// kept.
	/// </summary>
	public static UIListControler _instance;
	public List<CharacterControler> CharList;
	public List<ListUiChar> ListUi;
	List<int> ListLv = new List<int>();
	List<int> listValue = new List<int>();
	/// <summary>
	/// Shown when a level-up is refused for lack of cash.
	/// </summary>
	public Animator OutMoney;
	private void Awake() {
		_instance = this;
	}
	void Start () {
		StartCoroutine(DelayStart(0.2f));
	}
	void OnEnable() {
		StartCoroutine(DelayStart(0.3f));
	}
	IEnumerator DelayEnable(float DelayTime){
		yield return new WaitForSeconds (DelayTime);
		ResetList ();
	}
	/// <summary>
	/// First-time setup after a short wait: everything ResetList does, plus per-kind row colors and
	/// each row's ListID. The closing ResetList then rewrites the name text in the "Name (Kind)"
	/// form.
	/// </summary>
	IEnumerator DelayStart(float DelayTime){
		yield return new WaitForSeconds (DelayTime);
		ListLv = ES2.LoadList<int> ("KeyCustomerLv");
		listValue = ES2.LoadList<int> ("KeyCustomerValue");
		for(int i = 0; i < CharList.Count;i++){
			string ChName = CharList [i].CharName +" - "+ CharList [i].Chartype.ToString();
			ListUi [i].CharImages.sprite = CharList [i].CharIcon;
			ListUi [i].TxtName.text = ChName;
			if(ListLv [i] > 0)
			{
				ListUi[i].TxtLv.text = "Lv: "+ListLv[i].ToString();
				ListUi [i].CharImages.color = new Color32 (255, 255, 255, 255);
			}
			else
			{
				ListUi[i].TxtLv.text = "Not Yet!";
				// Characters at level 0 are drawn greyed and partly transparent.
				ListUi [i].CharImages.color = new Color32 (100, 100, 100, 200);
			}
			ListUi [i].TxtMaxPurchase.text = CharList [i].JcoinTip.ToString ();
			int UpgradeTip = 0;
			// The tip grows by UpTip for each level; for example, CashTip 10 and UpTip 2 at level
			// 3 give 16.
			for(int j = 0; j < ListLv[i];j++)
			{
				UpgradeTip +=CharList [i].UpTip;
			}
			int TotalTip = CharList [i].CashTip + UpgradeTip;
			ListUi[i].TxtTip.text = TotalTip.ToString();
			// The buy button starts hidden, and GetValueByLv shows it again when the row's target
			// is met.
			ListUi [i].BuyBtn.gameObject.SetActive (false);
			GetValueByLv (i);
			ListUi [i].ListID = i;
			switch(CharList [i].Chartype){
			case CharacterControler.Kind.Common:
				ListUi [i].BgListImages.color = new Color32 (139, 95, 66, 255);
				ListUi [i].TxtName.color = new Color32 (255, 219, 126, 255);
				break;
			case CharacterControler.Kind.Gentleman:
				ListUi [i].BgListImages.color = new Color32 (56, 132, 255, 255);
				ListUi [i].TxtName.color = new Color32 (178, 255, 56, 255);
				break;
			case CharacterControler.Kind.Millionaire:
				ListUi [i].BgListImages.color = new Color32 (131, 68, 216, 255);
				ListUi [i].TxtName.color = new Color32 (249, 146, 255, 255);
				break;
			case CharacterControler.Kind.Billionaire:
				ListUi [i].BgListImages.color = new Color32 (218, 62, 62, 255);
				ListUi [i].TxtName.color = new Color32 (255, 230, 24, 255);
				break;
			}
		}
		ResetList ();
	}
	/// <summary>
	/// Writes "current/target" progress text, such as "7/23". When current is at least target, it
	/// shows the buy button labelled with this level's price.
	/// </summary>
	private void GetValueByLv(int _ID){
		string TextValue = " ";
		int levelUp = ListLv[_ID];
		int currentValue = listValue[_ID];
		TextValue =currentValue + "/" + GetMaxValue(_ID,levelUp);
		ListUi[_ID].TxtValue.text = TextValue;
		if (currentValue >= GetMaxValue (_ID, levelUp)) {
			ListUi [_ID].BuyBtn.gameObject.SetActive (true);
			ListUi [_ID].TxtBtnTxt.text = GetPriceByLv (_ID, levelUp).ToString ();
		}
	}
	/// <summary>
	/// Target for a level is StartValue plus UpValue times the kind multiplier for each level. For
	/// example, StartValue 5 and UpValue 3 for a Millionaire (3) at level 2 give 5 + 2*9 = 23.
	/// </summary>
	private int GetMaxValue(int _ID, int _Lv){
		int maxValue = CharList[_ID].StartValue;
		for (int i = 0; i < _Lv; i++) {
			maxValue += CharList[_ID].UpValue * GetUpValue (_ID);
		}
		return maxValue;
	}
	/// <summary>
	/// Next level-up price is CharPrice plus (HesoCong + HesoNhan*i) times the kind multiplier for
	/// each past level i. For example, CharPrice 100, HesoCong 10 and HesoNhan 5 for a Gentleman
	/// (2) at level 2 give 100 + 20 + 30 = 150.
	/// </summary>
	private int GetPriceByLv(int _ID, int _Lv){
		int Price = CharList[_ID].CharPrice;
		for (int i = 0; i < _Lv; i++) {
			Price += (CharList[_ID].HesoCong + CharList[_ID].HesoNhan * i) * GetUpValue (_ID);
		}
		return Price;
	}
	/// <summary>
	/// The multiplier runs 1 to 4 from Common to Billionaire. Any other kind gives 0, which leaves
	/// the target at StartValue and the price at CharPrice.
	/// </summary>
	private int GetUpValue(int ID){
		int upValue = 0;
			switch (CharList [ID].Chartype) {
			case CharacterControler.Kind.Common:
				upValue = 1;
				break;
			case CharacterControler.Kind.Gentleman:
				upValue = 2;
				break;
			case CharacterControler.Kind.Millionaire:
				upValue = 3;
				break;
			case CharacterControler.Kind.Billionaire:
				upValue = 4;
				break;
			}
		return upValue;
	}
	private float GetTipValue(int ID){
		float upValue = 0f;
		switch (CharList [ID].Chartype) {
		case CharacterControler.Kind.Common:
			upValue = 0.1f;
			break;
		case CharacterControler.Kind.Gentleman:
			upValue = 0.25f;
			break;
		case CharacterControler.Kind.Millionaire:
			upValue = 0.5f;
			break;
		case CharacterControler.Kind.Billionaire:
			upValue = 0.75f;
			break;
		}
		return upValue;
	}
	public void UpCustomerLevel(int i){
		// These locals refer to the same list objects as the fields, so the edits below change the
		// fields too.
		List<int> listlevel = ListLv;
		List<int> listValue = this.listValue;
		int cash = SIS.DBManager.GetFunds ("cashs");
		// Cash is checked first, so the out-of-money animation plays even when the target is not
		// met. If cash suffices but the target is not met, nothing happens.
		if (cash < GetPriceByLv (i, listlevel [i])) {
			OutMoney.gameObject.SetActive (true);
			// Layer -1 with normalized time 0 restarts the "outmoney" state on every refused
			// press.
			OutMoney.Play ("outmoney",-1,0);
			return;
		}
		if (listValue [i] >= GetMaxValue (i, listlevel [i])) {
			// At level 0 the character is being unlocked: it joins FruitShopControl's ready list,
			// and the new-character popup opens for index i.
			if (listlevel [i] == 0) {
				FruitShopControl._instance.ListCharReady.Add (FruitShopControl._instance.Character [i]);
				newCharControl._instance.CallNewCharPopup (i);
			}

			// Target and price are taken before the level increments, so the cost is that of the
			// level being left; any value above the target carries over.
			listValue [i] -= GetMaxValue (i, listlevel [i]);
			ListUi[i].UpParticle.gameObject.SetActive(true);
			ListUi [i].UpParticle.Play ();
			cash -= GetPriceByLv (i, listlevel [i]);
			listlevel [i]++;
			// Both lists are saved before ResetList, because ResetList reloads from storage and
			// would otherwise undo the level-up.
			ES2.Save<int> (listValue, "KeyCustomerValue");
			ES2.Save<int> (listlevel, "KeyCustomerLv");
			AudioManager.instance.CustomerLvupAudio ();
			SIS.DBManager.SetFunds ("cashs", cash);
			ResetList ();
			return;
		}
	}
	/// <summary>
	/// Reloads saved levels and values and redraws every row; call it after any change to either
	/// saved list.
	/// </summary>
	public void ResetList(){
		ListLv = ES2.LoadList<int> ("KeyCustomerLv");
		listValue = ES2.LoadList<int> ("KeyCustomerValue");
		for(int i = 0; i < CharList.Count;i++){
			string ChName = CharList [i].CharName+ " ("+CharList [i].Chartype.ToString()+")";
			ListUi [i].CharImages.sprite = CharList [i].CharIcon;
			ListUi [i].TxtName.text = ChName;
			if(ListLv [i] > 0)
			{
				ListUi[i].TxtLv.text = "Lv: "+ListLv[i].ToString();
				ListUi [i].CharImages.color = new Color32 (255, 255, 255, 255);
			}
			else
			{
				ListUi[i].TxtLv.text = "Not Yet!";
				ListUi [i].CharImages.color = new Color32 (100, 100, 100, 180);
			}
			ListUi [i].TxtMaxPurchase.text = CharList [i].JcoinTip.ToString ();
			int UpgradeTip = 0;
			for(int j = 0; j < ListLv[i];j++)
			{
				UpgradeTip +=CharList [i].UpTip;
			}
			int TotalTip = CharList [i].CashTip + UpgradeTip;
			ListUi[i].TxtTip.text = TotalTip.ToString();
			ListUi [i].BuyBtn.gameObject.SetActive (false);
			GetValueByLv (i);
		}
	}
	/// <summary>
	/// Adds one to every character's saved value, saves the list and redraws.
	/// </summary>
	public void UpValueTest() {
		List<int> listValue = new List<int> ();
		listValue = ES2.LoadList<int> ("KeyCustomerValue");
		for (int i = 0; i < CharList.Count; i++) {
			listValue [i]++;
		}
		ES2.Save<int> (listValue, "KeyCustomerValue");
		ResetList ();
	}
}
