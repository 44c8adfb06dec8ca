using UnityEngine;
using UnityEngine.SceneManagement;

public class GoShop : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
    void Update()
    {
	
	}

    /// <summary>
    /// Button handler that replaces the current scene with the one named "Vertical".
    /// </summary>
    public void GoShopFc()
    {
        SceneManager.LoadScene("Vertical");
    }
}
