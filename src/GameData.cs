using UnityEngine;

/// <summary>
/// Player data of the match-3 part (coins, boosters, opened level, stars per level), one
/// PlayerPrefs key each. It lives across scenes; a second copy destroys itself.
/// </summary>
public class GameData : MonoBehaviour
{
    public static GameData instance;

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

    public int GetPlayerCoin() { return PlayerPrefs.GetInt("coin", 0); }
    public void SavePlayerCoin(int coin) { PlayerPrefs.SetInt("coin", coin); }

    public int GetSingleBreaker() { return PlayerPrefs.GetInt("single_breaker", 0); }
    public void SaveSingleBreaker(int value) { PlayerPrefs.SetInt("single_breaker", value); }

    public int GetRowBreaker() { return PlayerPrefs.GetInt("row_breaker", 0); }
    public void SaveRowBreaker(int value) { PlayerPrefs.SetInt("row_breaker", value); }

    public int GetColumnBreaker() { return PlayerPrefs.GetInt("column_breaker", 0); }
    public void SaveColumnBreaker(int value) { PlayerPrefs.SetInt("column_breaker", value); }

    public int GetRainbowBreaker() { return PlayerPrefs.GetInt("rainbow_breaker", 0); }
    public void SaveRainbowBreaker(int value) { PlayerPrefs.SetInt("rainbow_breaker", value); }

    public int GetOvenBreaker() { return PlayerPrefs.GetInt("oven_breaker", 0); }
    public void SaveOvenBreaker(int value) { PlayerPrefs.SetInt("oven_breaker", value); }

    /// <summary>
    /// The first level is always open.
    /// </summary>
    public int GetOpendedLevel() { return Mathf.Max(1, PlayerPrefs.GetInt("opened_level", 1)); }

    public int GetLevelStar(int level) { return PlayerPrefs.GetInt("level_star_" + level, 0); }
}
