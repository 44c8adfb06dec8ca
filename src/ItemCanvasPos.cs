/*
 * Shows a pooled "+amount" cash popup and pins a title element over a world object.
 * CallTextOverLay picks the cash icon, sets the text and plays the object's tween. BtnClick
 * projects cube's world position to the screen and then into canvas coordinates for element.
 * Despawn returns the object to PoolBoss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.PoolBoss;
using DG.Tweening;

public class ItemCanvasPos : MonoBehaviour {

    public static ItemCanvasPos _Instance;
    public Text TextUi;
	public Image CashImages;
	public List<Sprite> Listprite;
    public RectTransform element;  // title
    public Transform cube; // position
    public RectTransform canvas;

    void Awake()
    {
        _Instance = this;
    }
    void OnEnable () {
	
	
	}

    /// <summary>
    /// Returns this popup to the pool two seconds after the coroutine starts.
    /// </summary>
    IEnumerator WaitDespawn()
    {
        yield return new WaitForSeconds(2f);

        Despawn();
    }
    public void BtnClick()
    {
		element.gameObject.SetActive (true);
		DOTweenAnimation a = element.gameObject.GetComponent<DOTweenAnimation> ();
		a.DOPlay ();
        Vector2 screenPosition = Camera.main.WorldToScreenPoint(cube.position);

        Vector2 canvasPosition;
        // Converts the screen point into the canvas's local space so the element sits over the
        // cube whatever the canvas scaling.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, screenPosition, Camera.main, out canvasPosition);
        element.localPosition = canvasPosition;
    }
	public void ResetCash(){
	
		
	}
   public void CallTextOverLay(int TypeCash,int NumCash)
    {

	
		// TypeCash 0 uses the first sprite; any other value uses the second.
		if (TypeCash == 0){
			CashImages.sprite = Listprite [0];
		}
		else {
			CashImages.sprite = Listprite [1];
		}
		AudioManager.instance.CashPopAudio ();
        gameObject.SetActive(true);

        TextUi.text = "+" + NumCash.ToString();
        DOTweenAnimation a = gameObject.GetComponent<DOTweenAnimation>();
        a.DOPlay();

    }
    public void Despawn()
    {
        PoolBoss.Despawn(transform, true);
    }
}
