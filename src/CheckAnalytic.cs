using UnityEngine;
using SA.Common.Pattern;

public class CheckAnalytic : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
     // Sends a single "Level Screen" view each time this object starts.
     Singleton<AndroidGoogleAnalytics>.Instance.SendView("Level Screen");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
