using UnityEngine;

/// <summary>
/// Opens its popup on the map.
/// </summary>
public class PopupOpener : MonoBehaviour
{
    public GameObject popup;

    public void OpenPopup()
    {
        popup.SetActive(true);
    }
}
