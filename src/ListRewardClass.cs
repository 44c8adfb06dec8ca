/*
 * A reward entry in a list: clicking its box button sends this entry's ListID to
 * BoxRewardControl.BtnClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListRewardClass : MonoBehaviour {
    /// <summary>
    /// Each instance overwrites this in Awake, so with several entries it holds whichever woke
    /// last.
    /// </summary>
    public static ListRewardClass _instance;

    public int ListID;
    public Button BoxReward;
    public Image ItemImages;
    public Text TextItem;

    public ParticleSystem BoxParticle;

    void Awake()
    {
        _instance = this;
    }

    void Start () {
        BoxReward.onClick.AddListener(GiftClickFc);   
    }

    private void GiftClickFc()
    {
        BoxRewardControl._instance.BtnClick(ListID);
    }
}
