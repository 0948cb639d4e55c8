/*
 * Central hub for the in-game GUI. It gathers the GUI components on its own GameObject into static
 * fields, then switches between the start, playing, paused and game-over screens by calling show,
 * hide and reset on them. It also owns a timed center message, which Update counts down each
 * frame, and forwards color quest, item, blood and unlock events to the matching component. A
 * pause flag links pauseScreen to setDying.
 */
using UnityEngine;
using System.Collections;

public class GUIManager : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened manager.
	/// </summary>
	public static GUIManager instance = null;
	
	/// <summary>
	/// These are filled in Awake by GetComponent on this same GameObject, so each component must
	/// sit beside this one; other classes read these static fields directly.
	/// </summary>
	public static GUIName guiName;
	public static GUIGameButtons guiGameButtons;
	public static GUIScore guiScore;
	public static GUIGameOver guiGameOver;
	public static GUINewRecord guiNewRecord;
	public static GUIColorQuest guiColorQuest;
	private GUIBlood guiBlood;
	
	public GameObject paneCenterMessages;
	public GameObject unlockLevelPane;
	public GameObject unlockCharPane;
	
	public UILabel lblMessage;
	public UILabel lblMessageShadow;
	public TweenColor mssgTweenColor;
	public float mssgTimer = 0;
	public bool showingMessage = false;
	
	private bool pausedScreen = false;
	
	public void Awake ()
	{
		instance = this;
		NGUITools.SetActive (paneCenterMessages, true);
		guiName = (GUIName)GetComponent (typeof(GUIName));
		guiGameButtons = (GUIGameButtons)GetComponent (typeof(GUIGameButtons));
		guiScore = (GUIScore)GetComponent (typeof(GUIScore));
		guiGameOver = (GUIGameOver)GetComponent (typeof(GUIGameOver));
		guiNewRecord = (GUINewRecord)GetComponent (typeof(GUINewRecord));
		guiColorQuest = (GUIColorQuest)GetComponent (typeof(GUIColorQuest));
		guiBlood = (GUIBlood) GetComponent(typeof(GUIBlood));
		// Keeps the device screen from dimming or sleeping while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public void Update ()
	{
		if (showingMessage) {
			// Holds the seconds left for the message; a time of 2 passed to showMessage hides it
			// roughly two seconds later, once the timer drops below zero.
			mssgTimer -= Time.deltaTime;
			
			if (mssgTimer < 0) {
				showingMessage = false;
				lblMessage.enabled = false;
				lblMessageShadow.enabled = false;
				mssgTweenColor.enabled = false;
				// When the message ends, the front label's color is set back to a fixed value.
				lblMessage.color = ColorManager.toRgbColor (128, 65, 200);
			}
		}
	}
	
	public void resetAll ()
	{
		// Every sub-GUI goes back to its hidden start state before the message state and pause
		// flag are cleared.
		guiName.reset();
		guiGameButtons.reset();
		guiScore.reset();
		guiGameOver.reset();
		guiNewRecord.reset();
		guiColorQuest.reset();
		guiBlood.reset ();
		
		mssgTimer = 0;
		showingMessage = false;
		lblMessage.enabled = false;
		lblMessageShadow.enabled = false;
		mssgTweenColor.enabled = false;
		mssgTweenColor.Reset ();
		lblMessage.color = ColorManager.toRgbColor (11, 173, 255);
		pausedScreen = false;
		
		NGUITools.SetActive (unlockLevelPane, false);
		// The popup is hidden through its own static instance, not through a field of this class.
		NGUITools.SetActive (GUIPopUp.instance.gameObject, false);
		
	}
	
	public IEnumerator setStartScreen ()
	{
		resetAll ();
		yield return new WaitForSeconds (0.2f);
		// While the stored name is still the default, the player must enter one first;
		// GUIName.saveNamePlayer then shows the start buttons.
		if (MemoryManager.playerName.Equals (MemoryManager.DEFAULT_NAME))
			guiName.showAsForceName ();
		else {
			guiName.show ();
			guiGameButtons.showStartButtons ();
		}
	}
	
	public void setTutorialScreen ()
	{
		resetAll ();
	}
	
	public void setPlayingScreen ()
	{
		// The name pane's hide and the playing buttons' show are coroutines, so each one is
		// started on its own component.
		guiName.StartCoroutine (guiName.hide ());
		guiGameButtons.StartCoroutine (guiGameButtons.showPlayingButtons ());
		guiScore.showScore ();
		if (LevelController.isOnColorQuest ())
			guiColorQuest.resume ();
		pausedScreen = false;
	}
	
	public void pauseScreen ()
	{
		pausedScreen = true;
		guiScore.StartCoroutine (guiScore.hideScore ());
		guiGameButtons.showPauseButtons ();
		guiName.show ();
		if (LevelController.isOnColorQuest ())
			guiColorQuest.pause ();
	}
	
	public void changeCamName ()
	{
		guiGameButtons.StartCoroutine (guiGameButtons.setCamLabelText ());
	}
	
	public IEnumerator setDying (bool isRecord)
	{
		// If the player dies while paused, the playing layout is restored first, so the pause
		// buttons and name pane are replaced before the game-over buttons appear.
		if (pausedScreen) { 
			Debug.Log ("is fucking paused");
			setPlayingScreen ();
		}
		
		guiScore.StartCoroutine (guiScore.hideScore ());
		guiGameButtons.showGameOverButtons ();
		
		// The popup data is set before the delay, from the level's current points and difficulty.
		GUIPopUp.instance.setData (Level.instance.getPoints (), Level.instance.getGameDiff (), isRecord);
		
		yield return new WaitForSeconds (0.5f);
		
		// A record opens the new record pane, which counts the score up from zero; any other death
		// opens the plain game over pane.
		if (isRecord == true)
			guiNewRecord.showNewRecord ();
		else
			guiGameOver.showGameOver ();
		
	}
	
	public void unlockLevel ()
	{
		NGUITools.SetActive (unlockLevelPane, true);
	}
	
	public IEnumerator unlockChar (int ch)
	{
		// Stores the unlock and shows the pane for three seconds; this only works when started as
		// a coroutine.
		MemoryManager.unlockCharacter (ch);
		NGUITools.SetActive (unlockCharPane, true);
		yield return new WaitForSeconds (3);
		NGUITools.SetActive (unlockCharPane, false);
	}
	
	public void tryAgain ()
	{
		guiGameOver.StartCoroutine (guiGameOver.hideGameOver ());
		guiNewRecord.StartCoroutine (guiNewRecord.hideNewRecord ());
	}
	
	public void newRecord ()
	{
		guiScore.StartCoroutine (guiScore.newRecord ());
	}
	
	public void colorQuestStart (int points, int combo)
	{
		guiColorQuest.start (points, combo);
	}
	
	public void colorQuestUpdateCombo (int combo)
	{
		guiColorQuest.decreaseCombo (combo);
	}
	
	public void colorQuestSuccess (int points, int combo)
	{
		guiColorQuest.StartCoroutine (guiColorQuest.success (points, combo));
	}
	
	public void colorQuestTimeOut (bool lostCombo)
	{
		guiColorQuest.timeOut (lostCombo);
	}
	
	public void colorQuestDied (string message)
	{
		guiColorQuest.die (message);
	}
	
	public void showBlood ()
	{
		guiBlood.StartCoroutine (guiBlood.showBlood ());
	}
	
	public void showMessage (string text, string color, int time, bool tilt)
	{
		// The same text goes to both the front label and its shadow.
		showMessage (text, text, color, time, tilt);
	}

	public void showMessage (string textFront, string textShadow, string color, float time, bool tilt)
	{
		if (tilt)
			mssgTweenColor.enabled = true;
		else
			mssgTweenColor.enabled = false;
		
		lblMessage.enabled = true;
		lblMessageShadow.enabled = true;
		// The color string is added only before the front text; the shadow label gets its text
		// without it.
		lblMessage.text = color + textFront;
		lblMessageShadow.text = textShadow;
		mssgTimer = time;
		showingMessage = true;
		
	}
	
	public void showItem (int itemId)
	{
		
		guiScore.showItem (itemId, true);
		
	}

	public void finishItem ()
	{
		
		guiScore.hideItem (true);
		
	}

	//Button methods
	public void BackToMenu ()
	{
		
		ScenesManager.getInstance ().switchToScene ((int)Scenes.mainMenu, true);
		
	}

	public void PlayNextUnlockedLevel ()
	{
		
		Configuration.instance.playNextUnlockedLevel ();
		
	}

	public void SoundOn ()
	{
		AudioLevel.instance.SoundsGoOn ();
	}

	public void SoundOff ()
	{
		AudioLevel.instance.SoundsGoOff ();
	}
	
	public void freezeComboPaneTimer(){
		// Sets the color quest's combo pane timer field to 10000; resumeComboPaneTimer sets it
		// back to 1.
		guiColorQuest.playBackComboPaneTimer = 10000;
	}

	public void resumeComboPaneTimer(){
		guiColorQuest.playBackComboPaneTimer = 1;
	}
	
}
