/*
 * Holds per-index shop-level thresholds for machines, customers and pets, and reacts when the shop
 * level changes. LvCheckUnlock finds the first machine whose threshold equals the saved shop
 * level. After 1 s it moves the camera there and turns that machine into a purchasable one through
 * LevelControler.LockClose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUnlock : MonoBehaviour
{
    public static LevelUnlock _Instance;

    public List<int> UnlockMachine = new List<int>();
    public List<int> UnlockCustomer = new List<int>();
    public List<int> UnlockPet = new List<int>();

    void Awake()
    {
        _Instance = this;
    }
    
    public void CheckDemo()
    {



        int nowShopLv = ES2.Load<int>("KeyShopLevel");
        for (int i = 0; i < 15; i++)
        {
            if (nowShopLv > UnlockMachine[i])
            {

            }
        }
    }

    public void LvCheckUnlock()
    {
        int nowShopLv = ES2.Load<int>("KeyShopLevel");

        for (int i =0; i < UnlockMachine.Count; i++)
        {
            int _deltaNum = UnlockMachine[i];

            // Exact equality means only a machine whose threshold is this very level reacts;
            // thresholds already passed are handled by LevelControler at startup.
            if (_deltaNum == nowShopLv)
            {
                Debug.Log("Unlock 2...");
                    
                // Passes i + 1. WaitToUnlock subtracts 1 for LockClose and uses i + 2 as the
                // camera floor, matching UpLv.
                StartCoroutine(WaitToUnlock(i+1));
                break;
            }
        }

        
    }

    IEnumerator WaitToUnlock(int _lv)
    {
        yield return new WaitForSeconds(1f);
        
        MoveCamera._instance.CameraMoveToNew(_lv+1);

        LevelControler._instance.LockClose(_lv-1);

        Debug.Log("Level:-- " + _lv);
    }









}
