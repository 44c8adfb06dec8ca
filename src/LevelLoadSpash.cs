/*
 * Runs once when the scene starts. If Configure.autoPopup names a level between 1 and maxLevel, it
 * waits 0.5 s, loads that level and opens the level popup. After another 0.5 s it shows the map
 * help.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelLoadSpash : MonoBehaviour {

    public PopupOpener levelPopup;

	// Use this for initialization
	void Start () {
        if (Configure.instance.autoPopup > 0 && Configure.instance.autoPopup <= Configure.instance.maxLevel)
        {
            StartCoroutine(OpenLevelPopup());
        }
        
    }

    IEnumerator OpenLevelPopup()
    {
        yield return new WaitForSeconds(0.5f);
        LevelLoader.instance.level = Configure.instance.autoPopup;
        LevelLoader.instance.LoadLevel(false);
        // Clearing autoPopup after loading means later Start calls skip the popup until it is set
        // again.
        Configure.instance.autoPopup = 0;
        levelPopup.OpenPopup();
        yield return new WaitForSeconds(0.5f);
        Help.instance.help = true;
        Help.instance.ShowOnMap();
    }
    // Update is called once per frame
    void Update () {
            
    }
}
