/*
 * Keeps the gameplay score pane and the item icon pane. While the score is shown, Update rewrites
 * the points every frame. newRecord flashes its label for 2 s, and the item pane grows in and
 * shrinks out with 0.2 s scale tweens.
 */
using UnityEngine;
using System.Collections;

public class GUIScore : MonoBehaviour {
	
	public GameObject scorePaneObj;
	public UILabel scoreLbl;
	public GameObject newRecordObj;
	public GameObject itemPaneObj;
	public GameObject[] itemIcons;		//bubble, fire, moon
	
	private bool showing = false;
	
	public void Update () {
		// Points are read from Level each frame, only between showScore and hideScore or reset.
		if (showing)
			scoreLbl.text = string.Empty + Level.instance.getPoints ();
	}
	
	public void reset () {
		showing = false;
		NGUITools.SetActive (scorePaneObj, false);
		NGUITools.SetActive (newRecordObj, false);
		NGUITools.SetActive (itemPaneObj, false);
	}
	
	public void showScore () {
		NGUITools.SetActive (scorePaneObj, true);
		showing = true;
	}
	
	public IEnumerator hideScore () {
		showing = false;
		NGUITools.SetActive (scorePaneObj, false);
		yield break;
	}
	
	/// <summary>
	/// Run this as a coroutine; the label hides 2 s after it appears.
	/// </summary>
	public IEnumerator newRecord () {
		NGUITools.SetActive (newRecordObj, true);
		yield return new WaitForSeconds (2);
		NGUITools.SetActive (newRecordObj, false);
	}
	
	public void showItem (int itemId, bool animate) {
		NGUITools.SetActive (itemPaneObj, true);
		for (int i = 0; i < itemIcons.Length; i++)
			NGUITools.SetActive (itemIcons[i], i == itemId - 1);
		// Scale starts at zero and tweens to full size over 0.2 s.
		itemPaneObj.transform.localScale = Vector3.zero;
		TweenScale.Begin (itemPaneObj, 0.2f, Vector3.one);
	}
	
	public void hideItem (bool animate) {
		StartCoroutine (hideItemPane ());
	}
	
	IEnumerator hideItemPane () {
		TweenScale.Begin (itemPaneObj, 0.2f, Vector3.zero);
		// The wait matches the shrink tween, so the pane is turned off only after it has shrunk.
		yield return new WaitForSeconds (0.2f);
		NGUITools.SetActive (itemPaneObj, false);
	}
}
