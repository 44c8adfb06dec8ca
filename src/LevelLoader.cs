using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Loads the chosen map level's data from Resources "Levels/&lt;level&gt;": cookieWeight keeps the
/// cookies_weight entries whose cookies flag is 1, in order. It lives across scenes; a second copy
/// destroys itself.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    public static LevelLoader instance;
    public int level = 1;
    public List<int> cookieWeight = new List<int>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            LoadLevel(false);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A missing level file is logged and the current weights stay.
    /// </summary>
    public void LoadLevel(bool fromMap)
    {
        TextAsset json = Resources.Load("Levels/" + level, typeof(TextAsset)) as TextAsset;
        if (json == null)
        {
            Debug.LogWarning("Can not load level data " + level);
            return;
        }
        Dictionary<string, object> dict = Json.Deserialize(json.text) as Dictionary<string, object>;
        Dictionary<string, object> properties = (Dictionary<string, object>)dict["properties"];
        List<string> cookies = ((string)properties["cookies"]).Split(',').ToList();
        List<string> weights = ((string)properties["cookies_weight"]).Split(',').ToList();
        List<int> list = new List<int>();
        for (int i = 0; i < cookies.Count; i++)
        {
            if (int.Parse(cookies[i]) == 1)
            {
                list.Add(int.Parse(weights[i]));
            }
        }
        cookieWeight = list;
    }
}
