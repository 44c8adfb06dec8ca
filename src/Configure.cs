using UnityEngine;

/// <summary>
/// Game settings: coins in each coin pack, the map level whose popup reopens (0 for none) and the
/// number of levels shipped. It lives across scenes; a second copy destroys itself.
/// </summary>
public class Configure : MonoBehaviour
{
    public static Configure instance;

    [Header(".: Coin packs :.")]
    public int product1Coin = 100;
    public int product2Coin = 300;
    public int product3Coin = 700;
    public int product4Coin = 1500;
    public int product5Coin = 4000;

    [Header(".: Map :.")]
    public int autoPopup = 0;
    public int maxLevel = 1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
}
