/*
 * Shows the app version, waits one second, then loads the Splash scene asynchronously while Update
 * shows the load progress as a rounded percentage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;


public class StartLoading : MonoBehaviour
{
    public Text LoadingText;
    public Text verText;
    AsyncOperation async;
    float process;
    int ok;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(waitAndGo());
        verText.text = "v" + Application.version;
    }

    IEnumerator waitAndGo()
    {
        yield return new WaitForSeconds(1f);

        StartCoroutine(LoadALevel("Splash"));
    }

    IEnumerator LoadALevel(string levelName)
    {
        // async stays null until this line runs, so Update leaves the text alone during the first
        // second.
        async = Application.LoadLevelAsync(levelName);
        yield return async;
    }

    void Update()
    {
        if (async != null)
        {
            process = async.progress * 100;
            // For example, progress 0.456 gives 45.6, which rounds to 46.
            ok = Mathf.RoundToInt(process);
            LoadingText.text = "Loading " + ok.ToString() + "%";

        }
    }
}
