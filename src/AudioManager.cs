/*
 * Holds one AudioSource and one clip per game event. Each public method plays its clip through
 * Play, which stays silent unless PlayerPrefs "sound_on" holds 1, so a missing key means no sound.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds through one AudioSource while PlayerPrefs "sound_on" is 1. It lives
/// across scenes; a second copy destroys itself.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource audioSource;

    [Header(".: Clips :.")]
    public AudioClip coinAdd;
    public AudioClip cashPop;
    public AudioClip machineStart;
    public AudioClip juiceDone;
    public AudioClip buttonClick;
    public AudioClip machineLevelUp;
    public AudioClip customerLvup;

    void Awake()
    {
        // The first copy registers itself and is kept across loads; any later copy destroys its
        // whole GameObject, other components included.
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

    void Play(AudioClip clip)
    {
        if (PlayerPrefs.GetInt("sound_on") == 1)
        {
            // PlayOneShot lets sounds overlap on the single source.
            audioSource.PlayOneShot(clip);
        }
    }

    public void CoinAddAudio() { Play(coinAdd); }
    public void CashPopAudio() { Play(cashPop); }
    public void MachineStartAudio() { Play(machineStart); }
    public void JuiceDoneAudio() { Play(juiceDone); }
    public void ButtonClickAudio() { Play(buttonClick); }
    public void MachineLevelUpAudio() { Play(machineLevelUp); }
    public void CustomerLvupAudio() { Play(customerLvup); }
}
