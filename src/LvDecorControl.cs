/*
 * Shows each decoration whose NewLevelUnlock is at or below the saved shop level and hides the
 * rest. This runs at Start and again whenever UnlockDecor is called after the shop level changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class LvDecorControl : MonoBehaviour {
    public static LvDecorControl _instance;
    public List<LvUpUnlock> ListDecor;

    public GameObject NewDecor;

    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start () {

        
        int _nowLv = ES2.Load<int>("KeyShopLevel");

        for (int i =0; i < ListDecor.Count; i++)
        {
            // With shop level 4, a decoration needing 4 is shown and one needing 5 is hidden.
            if (ListDecor[i].NewLevelUnlock > _nowLv)
            {
                ListDecor[i].gameObject.SetActive(false);
            }
            else
            {
                ListDecor[i].gameObject.SetActive(true);
            }
        }
        


    }
	
    public void UnlockDecor()
    {
        int _nowLv = ES2.Load<int>("KeyShopLevel");

        for (int i = 0; i < ListDecor.Count; i++)
        {
            if (ListDecor[i].NewLevelUnlock > _nowLv)
            {
                ListDecor[i].gameObject.SetActive(false);
            }
            else
            {
                ListDecor[i].gameObject.SetActive(true);
            }
        }

    }
}
