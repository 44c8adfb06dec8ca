/*
 * Pressing Escape shows or hides ExitCanvas, which Start hides at first; ExitClick quits through
 * Application.Quit.
 */
using UnityEngine;

public class exitCheck : MonoBehaviour {

	public GameObject ExitCanvas;
	bool PopUpShow;
	void Start () {
		ExitCanvas.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!ExitCanvas.activeInHierarchy) {
				ExitCanvas.SetActive (true);
			}
			else {
				ExitCanvas.SetActive (false);
			}
		}
	}
	public void ExitClick(){
		Application.Quit ();
	}
}
