/*
 * Shows a rate button until it is used once, reading a saved "KeyRate" flag on start; a click
 * while online opens the store page, adds 200 coins, refreshes the coin label and saves the flag
 * off.
 */
using UnityEngine;
using UnityEngine.UI;
using Crosstales.OnlineCheck;

public class RateBtn : MonoBehaviour {


    bool RateStatus;
    // Use this for initialization
    void Start () {
        bool checkKeyUnLock = ES2.Exists ("KeyRate");

        if (checkKeyUnLock == true) {
            RateStatus = ES2.Load<bool> ("KeyRate");
            gameObject.SetActive (RateStatus);
        } else {
            // With no saved flag yet, the button starts visible.
            ES2.Save<bool> (true, "KeyRate");
            RateStatus = true;
            gameObject.SetActive (RateStatus);
        }
    }

    // Update is called once per frame
    void Update () {

    }

    public void ClickRate () {

        // Offline clicks return before any reward or save, so the button stays.
        if (!OnlineCheck.isInternetAvailable) {
            return;
        }
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.puzzlegame");
        gameObject.SetActive (false);
        RateStatus = false;
        GameData.instance.SavePlayerCoin (GameData.instance.GetPlayerCoin () + 200);
        GameObject.Find ("Coin Amount").GetComponent<Text> ().text = GameData.instance.GetPlayerCoin ().ToString ();
        // Saving false keeps the button hidden on later starts.
        ES2.Save<bool> (false, "KeyRate");
    }
}
