/*
 * Sets the music and sound preferences to on (1) at startup, leaving any saved choice unchanged.
 */
using UnityEngine;

public class InitialPlayerPrefs : MonoBehaviour
{
    void Awake()
    {
     
        if (!PlayerPrefs.HasKey("music_on"))
        {
            PlayerPrefs.SetInt("music_on",1);
            Debug.Log("Here ");
        }
        if (!PlayerPrefs.HasKey("sound_on"))
            PlayerPrefs.SetInt("sound_on", 1);

    }

}
