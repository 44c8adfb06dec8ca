using UnityEngine;

public class ListSpecialIap : MonoBehaviour {
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static ListSpecialIap _instance;

    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
