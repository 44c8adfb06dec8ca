using UnityEngine;

/// <summary>
/// Help hint on the map, shown when help is set.
/// </summary>
public class Help : MonoBehaviour
{
    public static Help instance;
    public bool help;
    public GameObject helpObj;

    void Awake()
    {
        instance = this;
    }

    public void ShowOnMap()
    {
        helpObj.SetActive(help);
    }
}
