using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class GUIGameOver : MonoBehaviour {
	
	public GameObject gameOverPaneObj;
	public UILabel scoreLbl;
	public UILabel scoreMaxLbl;
	public UILabel recordName;
	public GameObject darkBack;
	
	
	bool increment = false;
	float incPoints = 0;
	float totalPoints;
	float startTimming;
	
	public GUIGameOver () {
		
	}
	public void Awake () {
		// tempo di attesa per la visualizzazione del pannello
		startTimming = 10; // fà partire qsto counter dopo la visualizzazione del game over
	}
	
	public void Update () {
		// inizio visualizzazione del panello:
		if (startTimming < 0.5f) {
			startTimming += Time.deltaTime;
			// The reveal runs once, on the frame the counter crosses 0.5 s.
			if (startTimming > 0.5f) {
				
				NGUITools.SetActive(darkBack, true);
				((TweenColor)darkBack.GetComponent(typeof(TweenColor))).Play(true);
				
				increment = true;
				AudioLevel.instance.playFinalCounter (false);
			}
		}
		
		// devo visualizzare il punteggio (count)
		if (increment) {
			if (incPoints < totalPoints) {
				// Adds a share that fills totalPoints over FINAL_COUNTER_TIME seconds. For
				// example, 1000 points over 2 s gives 500 per second. The value stops at
				// totalPoints.
				incPoints = Mathf.Min(incPoints + totalPoints / AudioLevel.FINAL_COUNTER_TIME * Time.deltaTime, totalPoints);
			}
			else {
				incPoints = totalPoints;
				increment = false;
			}
				
			int intP = (int) incPoints;
			scoreLbl.text = string.Empty + intP;
			
		}
	}

	public void reset () {
		startTimming = 10;
		increment = false;
		NGUITools.SetActive(gameOverPaneObj, false);
		NGUITools.SetActive(darkBack, false);
	}
	
	public void showGameOver () {
		NGUITools.SetActive(gameOverPaneObj, true);
		totalPoints = Level.instance.getPoints();
		incPoints = 0;
		scoreLbl.text = "0";
		scoreMaxLbl.text = string.Empty + MemoryManager.recordPointsValue(0, Configuration.instance.getLevelDiff());
		recordName.text = MemoryManager.recordPointsName(0, Configuration.instance.getLevelDiff());
		startTimming = 0;
	}

	public IEnumerator hideGameOver () {
		
		yield return new WaitForSeconds (0.2f);
		NGUITools.SetActive(gameOverPaneObj, false);
		NGUITools.SetActive(darkBack, false);
	}
	
	public void shareGameOverMail () {
		Debug.Log ("mail");
		// MemoryManager opens character 2 from "shared" at each start; unlockChar opens it for this session.
		PlayerPrefs.SetInt ("shared", 1);
		MemoryManager.instance.unlockChar (2);
		Application.OpenURL("mailto:player@mail.example?subject=Email&body=from Unity");
	}
	
}
