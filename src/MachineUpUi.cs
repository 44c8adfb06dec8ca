/*
 * The upgrade popup view. LevelControler.CallPopup fills these fields and sets PopID to the
 * machine index, and the upgrade button sends that PopID to LevelControler.UpLv.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MachineUpUi : MonoBehaviour {

    public Image CupImage;
    public Image Res1;
    public Image Res2;
    public Text NameTxt;
    public Text LvTxt;
    public Text NumRes1;
    public Text NumRes2;
    public Text TimeTxt;
    public Text ValueTxt;
    public Text OnePricetxt;
    public Text AllPriceTxt;
    public Text UpTxt;

    public Button UpBtn;

    public int PopID ;

    /// <summary>
    /// Indexed by machine index in CallPopup.
    /// </summary>
    public List<Sprite> CupSprite;

    /// <summary>
    /// Indexed by a machine's fruit type values from RescFruitType.
    /// </summary>
    public List<Sprite> Resc;

    public static MachineUpUi _instance;
    
    void Awake ()
    {
        _instance = this;
    }

    void Start()
    {
        UpBtn.onClick.AddListener(CliCKFc);
    }

    void CliCKFc()
    {
        LevelControler._instance.UpLv(PopID);
    }

}
