/*
 * Recolors the assigned sprite renderer to one of four fixed, fully opaque colors; a static field
 * exposes the instance.
 */
using UnityEngine;

public class TextBubbleSize : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it holds whichever instance woke last.
	/// </summary>
	public static TextBubbleSize _instance;
	public SpriteRenderer _text;
	public float TextSize;
    void Awake()
    {
		_instance = this;
    }
	public void SetBrown()
    {
		_text.color = new Color32(109, 26, 26, 255);
	}
	public void SetRed()
	{
		_text.color = new Color32(238, 54, 54, 255);
	}
	public void SetPink()
	{
		_text.color = new Color32(255, 75, 198, 255);
	}
	public void SetBlue()
	{
		_text.color = new Color32(12, 117, 238, 255);
	}
}
