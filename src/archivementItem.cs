/*
 * Holds one reward row's UI references; BtnClickAction passes this row's ItemID to
 * ArchivementControl.ClickReward.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class archivementItem : MonoBehaviour {
	public static archivementItem _instance;

	public Text LvTxt;
	public Button RewardBtn;
	public Image CoinIcon;
	public Text RewardTxt;
	public GameObject CheckItem;

	public int ItemID;
	public Text BtnTxt;
	public void BtnClickAction(){
		ArchivementControl._instance.ClickReward (ItemID);
	}
}
