/*
 * Holds the shop level at which its object becomes visible; LvDecorControl reads it.
 */
using UnityEngine;

public class LvUpUnlock : MonoBehaviour {

    public int NewLevelUnlock;
    public static LvUpUnlock _instance;

    void Awake()
    {
        _instance = this;
    }
   
}
