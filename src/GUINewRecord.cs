using UnityEngine;
using System.Collections;

public class GUINewRecord : MonoBehaviour {
	
	public GameObject newRecordPaneObj;			//New record pane object
	
	public GameObject newRecordLblBackObj;		//New record pane label back object			
	public GameObject newRecordLblFrontObj;		//New record pane label front object
	
	public UILabel scoreLbl;					//New record pane score label object
	
	private bool increment = false;
	private float incPoints = 0;
	private float totalPoints;
	private int incrementTime = 3;
	
	public ParticleEmitter cupParticleEmmiter;
	
	public GameObject darkBack;
	/// <summary>
	/// Starts above 0.5, so Update stays idle until this is lowered. Half a second later the
	/// backdrop and counter start.
	/// </summary>
	private float startTimming = 10;
	
	//On Update
	public void Update () {
		if (startTimming < 0.5f) {
			startTimming += Time.deltaTime;
			if (startTimming > 0.5f) {
				NGUITools.SetActive(darkBack,true);
				(darkBack.GetComponent(typeof(TweenColor)) as TweenColor).Play(true);
				increment = true;
				AudioLevel.instance.playFinalCounter(true);
			}
		}
		if (increment) {
			if(incPoints < totalPoints)
				incPoints = Mathf.Min(incPoints + totalPoints/AudioLevel.FINAL_COUNTER_TIME * Time.deltaTime, totalPoints);
			else{
				// The count stops at the total, so the label ends exactly on it. The record labels
				// appear only then.
				incPoints = totalPoints;
				increment = false;
				NGUITools.SetActive(newRecordLblFrontObj,true);
				NGUITools.SetActive(newRecordLblBackObj,true);
			}
			
			// Shows whole points, with the fraction truncated.
			int nPoints = (int)incPoints;
			scoreLbl.text = string.Empty + nPoints;
			
		}
	}
	
	public void reset () {
		startTimming = 10;
		increment = false;
		NGUITools.SetActive(newRecordPaneObj, false);
		NGUITools.SetActive(newRecordLblFrontObj, false);
		NGUITools.SetActive(newRecordLblBackObj, false);
		NGUITools.SetActive(darkBack, false);
	}
	
	public void showNewRecord () {
		NGUITools.SetActive(newRecordPaneObj, true);
		totalPoints = Level.instance.getPoints();
		incPoints = 0;
		scoreLbl.text = "0";
		startTimming = 0;
	}
	
	//Hide New Record Pane
	public IEnumerator hideNewRecord () {
		
		NGUITools.SetActive(newRecordPaneObj, false);
		NGUITools.SetActive(darkBack, false);
		yield return null;
	}
}
