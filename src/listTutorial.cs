/*
 * Holds a public TutorialList of GameObjects and has no behavior.
 */
using System.Collections.Generic;
using UnityEngine;

public class listTutorial : MonoBehaviour {

	public List<GameObject> TutorialList;
}
