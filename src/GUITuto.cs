/*
 * Shows or hides a tutorial pane with a text and an optional OK button; the last instance to wake
 * is the static one.
 */
using UnityEngine;

[System.Serializable]
public class GUITuto : MonoBehaviour {
	
	[System.NonSerialized]
	public static GUITuto instance;
	
	public GameObject tutoPaneObj;
	public UILabel tutoLbl;
	public GameObject okButton;
	
	public virtual void Awake(){
		instance = this;
	}
	
	public virtual void showTutoText(string text, bool showOk){
		NGUITools.SetActive(tutoPaneObj, true);
		tutoLbl.text = text;
		// The OK button is turned on or off on every call, so a text without OK hides a button
		// left over from an earlier text.
		NGUITools.SetActive(okButton, showOk);
	}
	
	public virtual void hideTuto(){
		NGUITools.SetActive(tutoPaneObj, false);
	}
}
