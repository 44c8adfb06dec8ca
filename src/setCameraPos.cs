using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class setCameraPos : MonoBehaviour {
	public RectTransform element;        // The UI Element to position at the world space object
	public Transform cube;               // The world space object to position the Element at
	public RectTransform canvas;           // The canvas that the element is part of
	// Use this for initialization
	void Start () {
		StartCoroutine (CheckPost ());
	}
	/// <summary>
	/// Every 0.5 s pins the element over the world object. Each run starts the next one, and the
	/// chain stops when the object is disabled.
	/// </summary>
	IEnumerator CheckPost() {
		yield return new WaitForSeconds(0.5f);
		Vector2 screenPos = Camera.main.WorldToScreenPoint(cube.position);
		Vector2 localPos;
		// Camera.main must exist. It is used both to project the point and to map it into the
		// canvas.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, screenPos, Camera.main, out localPos);
		element.localPosition = localPos;
		StartCoroutine (CheckPost ());
	}
}
