/*
 * Shows a popup for a newly unlocked character. CallNewCharPopup(i) activates only entry i of
 * CharImageList, so that list must follow the same order as FruitShopControl's characters. It
 * fills the name and tip details from character i. Start hides both popup objects until a call
 * arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class newCharControl : MonoBehaviour {
	public static newCharControl _instance;
	public List<GameObject> CharImageList;
	public Text NameTxt;
	public GameObject bgPopup;
	public GameObject DetailPopup;
	public Text DetailTxt;
	List<CharacterControler> NewChar;
	void Awake(){
		_instance = this;
	}
	// Use this for initialization
	void Start () {
		bgPopup.gameObject.SetActive (false);
		DetailPopup.SetActive (false);
	}
	public void CallNewCharPopup(int i){
		CharacterControler newChar = FruitShopControl._instance.Character [i].gameObject.GetComponent<CharacterControler> ();
		for (int j = 0; j < CharImageList.Count; j++) {
			if (j == i) {
				CharImageList [j].SetActive (true);
			} else {
				CharImageList [j].SetActive (false);
			}
		}
		NameTxt.text = newChar.CharName +"\n("+newChar.Chartype.ToString()+")";
		bgPopup.gameObject.SetActive (true);
		DetailPopup.SetActive (true);
		// Detail text, for example "Cash Tip: 10 (+2 each level Up)" followed by the Jcoin tip on
		// a new line.
		DetailTxt.text = "Cash Tip: "+ newChar.CashTip.ToString()+" (+"+newChar.UpTip.ToString() +" each level Up)\nJcoin Tip: "+ newChar.JcoinTip.ToString();
	}
	// Update is called once per frame
	void Update () {
		
	}
}
