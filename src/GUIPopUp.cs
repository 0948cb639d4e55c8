/*
 * Shows the end-of-level pop-up with the points, the difficulty name and an optional record mark.
 */
using UnityEngine;

public class GUIPopUp : MonoBehaviour {
	
	public static GUIPopUp instance;
	
	public UILabel pointsLbl;
	public UILabel diffLbl;
	public GameObject recordObj;
	
	public void Awake () {
		// The last GUIPopUp to wake becomes the static instance.
		instance = this;
	}
	
	public void setData (int points, int gameDiff, bool isRecord) {
		NGUITools.SetActive (gameObject, true);
		pointsLbl.text = string.Empty + points;
		// The int is cast to GameDiff, so the label shows that enum member's name.
		diffLbl.text = ((GameDiff) gameDiff).ToString ();
		NGUITools.SetActive (recordObj, isRecord);
	}
}
