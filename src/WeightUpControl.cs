/*
 * Temporarily raises the first two cookie weights in LevelLoader.instance.cookieWeight, then after
 * a given delay rebuilds that list from the current level's JSON. Awake keeps a reference to the
 * loader's list and reads the level number saved under "KeyScreenPlay". StartBuff and BeginBuff
 * write fixed weights and then start EndBuff, which waits and calls LoadJson.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System.Linq;

public class WeightUpControl : MonoBehaviour {
	public static WeightUpControl _instance;
	public List<int> StartWeight;
	List<int> CWeight;
	int LevelPlay;
	void Awake(){
		_instance = this;
		// A List assignment copies the reference, so CWeight and the loader's list are one object
		// until LoadJson assigns a new list to the loader.
		CWeight = LevelLoader.instance.cookieWeight;
		LevelPlay = ES2.Load<int> ("KeyScreenPlay");
		Debug.Log (LevelPlay + "-sdsd");
	}
	// Use this for initialization
	void Start () {
		for (int i = 0; i < LevelLoader.instance.cookieWeight.Count; i++) {
			StartWeight [i] = LevelLoader.instance.cookieWeight [i];
		}
	}
	/// <summary>
	/// Reads "cookies" and "cookies_weight" as parallel comma lists and keeps the weight of each
	/// cookie flagged 1. For example, "1,0,1" with "30,20,50" gives [30, 50]. If the level resource
	/// is missing, the weights stay as they are.
	/// </summary>
	void LoadJson(){
		TextAsset JsonText;
		List<int> List = new List<int> ();
		JsonText = Resources.Load ("Levels/"+ LevelPlay, typeof(TextAsset)) as TextAsset;

		if (JsonText == null) {
			print ("Can not load level data");
			return;
		}
		Dictionary<string,object> Dict = Json.Deserialize(JsonText.text) as Dictionary<string,object>;
		Dictionary<string,object> PropertyJson = (Dictionary<string,object>) Dict ["properties"];
		List<string> CookiesByList = ((string) PropertyJson ["cookies"]).Split (new char[] { ',' }).ToList ();
		List<string> WeightByList = ((string) PropertyJson ["cookies_weight"]).Split (new char[] { ','}).ToList ();
		int j = 0;
		foreach(var str in CookiesByList){
			int ToNumberCookie = int.Parse (str);
			int ToNumberWeight = int.Parse (WeightByList[j].ToString());
			j++;
			if (ToNumberCookie == 1) {
				List.Add (ToNumberWeight);
			}
		}
		LevelLoader.instance.cookieWeight = List;
	}
	public void StartBuff(float _Time){
		// The list needs at least two entries; only the first two are changed.
		CWeight [0] = 100;
		CWeight [1] = 100;
		for (int i = 0; i < CWeight.Count; i++) {
			LevelLoader.instance.cookieWeight[i] = CWeight[i];
			Debug.Log ("WeightBuff: " + LevelLoader.instance.cookieWeight [i]);
		}
		StartCoroutine (EndBuff (_Time));
	}
	public void BeginBuff (float _Time) {
		CWeight [0] = 50;
		CWeight [1] = 50;
		for (int i = 0; i < CWeight.Count; i++) {
			LevelLoader.instance.cookieWeight[i] = CWeight[i];
			Debug.Log ("WeightBegin: " + LevelLoader.instance.cookieWeight [i]);
		}
		StartCoroutine (EndBuff (_Time));
	}
	IEnumerator EndBuff (float _Time) {
		yield return new WaitForSeconds (_Time);
		LoadJson ();
		for (int i = 0; i < LevelLoader.instance.cookieWeight.Count; i++) {
			Debug.Log ("WeightEnd: " + LevelLoader.instance.cookieWeight [i]);
		}
	}
	public void Checkweight () {
		for (int i = 0; i < LevelLoader.instance.cookieWeight.Count; i++) {
			Debug.Log ("WeightEnd: " + LevelLoader.instance.cookieWeight [i]);
		}
	}
}
