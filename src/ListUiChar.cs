/*
 * A customer row in the upgrade list. Its buy button asks UIListControler to raise customer
 * ListID's level, unless the level saved under "KeyCustomerLv" has already reached 30.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class ListUiChar : MonoBehaviour {

    public Button BuyBtn;

    public int ListID;

    public Text TxtName;
    public Text TxtTip;
    public Text TxtMaxPurchase;
    public Text TxtLv;
    public Text TxtBtnTxt;
    public Text TxtValue;

    public Image CharImages;
    public Image BgListImages;
    public GameObject MaxUpgradeObj;
    public ParticleSystem UpParticle;

    void Start () {

        BuyBtn.onClick.AddListener(UpGradeBtnClick);
    }
	
	public void UpGradeBtnClick () {
        
        List<int> _LvList = new List<int>();
        _LvList = ES2.LoadList<int>("KeyCustomerLv");

        // Level 30 or more ends the click here, so UpCustomerLevel is never called past that cap.
        if (_LvList[ListID] >= 30)
            return;

        UIListControler._instance.UpCustomerLevel(ListID);
    }


}
