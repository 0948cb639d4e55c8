using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class GUIGameButtons : MonoBehaviour {
	
	/// <summary>
	/// Root panes for the big, menu, right and left button groups. Awake activates them only
	/// briefly and leaves all four inactive.
	/// </summary>
	public GameObject bigButtonsPaneObj;
	public GameObject menuButtonsPaneObj;
	public GameObject rgtButtonsPaneObj;
	public GameObject lftButtonsPaneObj;
	
	GameObject buttonStart;
	GameObject buttonResume;
	GameObject buttonPause;
	GameObject buttonMenu;
	GameObject buttonCam;
	GameObject buttonReset;
	GameObject buttonSound;
	
	int rgtButtonOnScreen; 
	int lftButtonOnScreen;
	readonly int NO_BUTTON = -1;
	
	/// <summary>
	/// GameObject.Find only returns active objects, so the panes are switched on before the lookups
	/// and switched off afterwards.
	/// </summary>
	public void Awake () {

		NGUITools.SetActive(bigButtonsPaneObj, true);
		NGUITools.SetActive(lftButtonsPaneObj, true);
		NGUITools.SetActive(rgtButtonsPaneObj, true);
		NGUITools.SetActive(menuButtonsPaneObj, true);
		
		buttonStart = GameObject.Find("buttStart");
		buttonResume = GameObject.Find("buttResume");
		buttonCam = GameObject.Find("bttnCam");
		buttonReset = GameObject.Find("bttnRestart"); 
		buttonPause = GameObject.Find("bttnPause");
		buttonMenu = GameObject.Find("bttnMenu");
		buttonSound = GameObject.Find("bttnSound");
		
		NGUITools.SetActive(bigButtonsPaneObj, false);
		NGUITools.SetActive(lftButtonsPaneObj, false);
		NGUITools.SetActive(rgtButtonsPaneObj, false);
		NGUITools.SetActive(menuButtonsPaneObj, false);
		
	}
	
	/** mostra i bottoni dei giochi che sono in pausa o attivi */
	public IEnumerator showPlayingButtons() {
		// Each step waits 0.33 s (0.35 - 0.01*2), which is longer than the 0.16 s plus 0.18 s
		// scale tweens, so the next button starts after the previous animation ends.
		StartCoroutine(showRgtButton(GameController.BUTTON_PAUSE));
		yield return new WaitForSeconds( 0.35f - 0.01f*2 );
		StartCoroutine(showLftButton(GameController.BUTTON_CAM));
		yield return new WaitForSeconds( 0.35f - 0.01f*2 ); 
		StartCoroutine(hideMenu ());
	}
	
	/** game over */
	public void showGameOverButtons() {
		// The button routines still pending from Resume stop; a button they showed but had not
		// recorded yet hides at once.
		StopAllCoroutines();
		if (rgtButtonOnScreen == NO_BUTTON) NGUITools.SetActive(buttonPause, false);
		if (lftButtonOnScreen == NO_BUTTON) NGUITools.SetActive(buttonCam, false);
		StartCoroutine(hideRgtButton());
		showMenu ();
		StartCoroutine(hideLftButton());
	}
	
	#region show/hide

	//======================================
	//=					MENU MUSICA RESTART MENU
	//======================================
	IEnumerator hideMenu () {
		NGUITools.SetActive(menuButtonsPaneObj, false);
		yield return new WaitForSeconds (0.05f);
	 }
	
	//======================================
	//=					BUTTONS on RGT
	//======================================
	IEnumerator showRgtButton (int type) {
		// se c'è un bottone già in vista lo nasconde prima di mostrarne uno nuovo
		if (rgtButtonOnScreen != NO_BUTTON) yield return StartCoroutine (hideRgtButton());
		NGUITools.SetActive(rgtButtonsPaneObj, true);
		
		GameObject butt = null;
		
		switch (type) {
		case GameController.BUTTON_START:
			butt = buttonStart;
			break;
			
		case GameController.BUTTON_PAUSE:
			butt = buttonPause;
			// Showing the pause button switches the game to the playing state, and showing the
			// resume button switches it to the paused state.
			Level.instance.setState(STATE.PLAYING);
			break;
			
		case GameController.BUTTON_RESUME:
			butt = buttonResume;
			Level.instance.setState(STATE.PAUSE);
			break;
		}
		
		// If type matches no case, butt stays null and is passed on as null.
		NGUITools.SetActive(butt, true);
		
		
		#region tweens
		TweenScale.Begin(butt, 0.16f, Vector3.one*0.9f); // size difference between in and out
		yield return new WaitForSeconds( 0.16f ); 			// duration
		TweenScale.Begin(butt, 0.18f , Vector3.one); 		// duration
		#endregion
		
		// The type is recorded only after the tweens finish, so a hide started earlier sees the
		// previous value.
		rgtButtonOnScreen = type;
	}
	
	/// <summary>
	/// Does nothing when no right button is recorded. Any recorded type other than start or pause
	/// falls back to the resume button.
	/// </summary>
	IEnumerator hideRgtButton () {
		// se c'è un bottone in vista lo nasconde
		if (rgtButtonOnScreen == NO_BUTTON) {
			yield break;
		}
		
		GameObject butt;
		switch (rgtButtonOnScreen) {
		case GameController.BUTTON_START :
			butt = buttonStart;
			break;
				
		case GameController.BUTTON_PAUSE:
			butt = buttonPause;				
			break;
				
		default : // GameController.BUTTON_RESUME:
			butt = buttonResume;
			break;
		}		

		#region tweens
		TweenScale.Begin(butt, 0.16f, Vector3.one*0.9f); // size difference between in and out
		yield return new WaitForSeconds( 0.16f ); 			// duration
		TweenScale.Begin(butt, 0.18f , Vector3.zero); 		// duration
		#endregion

		NGUITools.SetActive(butt, false);	
		NGUITools.SetActive(rgtButtonsPaneObj, false);
		// The reset means a later showRgtButton skips its hide step.
		rgtButtonOnScreen = NO_BUTTON;
	}
	
	//======================================
	//=					BUTTONS on LFT
	//======================================
	IEnumerator showLftButton (int type) {
		// se c'è un bottone già in vista lo nasconde prima di mostrarne uno nuovo
		if (lftButtonOnScreen != NO_BUTTON) yield return StartCoroutine (hideLftButton());
		NGUITools.SetActive(lftButtonsPaneObj, true);
		
		GameObject butt = null;
		
		switch (type) {
		case GameController.BUTTON_RESET:
			butt = buttonReset;
			break;
			
		case GameController.BUTTON_CAM:
			butt = buttonCam;
			// Runs separately so the label can wait for localization without delaying the tween.
			StartCoroutine(setCamLabelText ());
			break;
			
		}
		
		NGUITools.SetActive(butt, true);
		
		
		#region tweens
		TweenScale.Begin(butt, 0.16f, Vector3.one*0.9f); // size difference between in and out
		yield return new WaitForSeconds( 0.16f ); 			// duration
		TweenScale.Begin(butt, 0.18f , Vector3.one); 		// duration
		#endregion
		
		lftButtonOnScreen = type;
	}
	
	/// <summary>
	/// Does nothing when no left button is recorded. Any type other than reset falls back to the
	/// cam button.
	/// </summary>
	IEnumerator hideLftButton () {
		// se c'è un bottone in vista lo nasconde
		if (lftButtonOnScreen == NO_BUTTON) {
			yield break;
		}
		
		GameObject butt;
		switch (lftButtonOnScreen) {
		case GameController.BUTTON_RESET:
			butt = buttonReset;
			break;
				
		default : // GameController.BUTTON_CAM:
			butt = buttonCam;
			break;
		}		

		#region tweens
		TweenScale.Begin(butt, 0.16f, Vector3.one*0.9f); // size difference between in and out
		yield return new WaitForSeconds( 0.16f ); 			// duration
		TweenScale.Begin(butt, 0.18f , Vector3.zero); 		// duration
		#endregion

		NGUITools.SetActive(butt, false);	
		NGUITools.SetActive(lftButtonsPaneObj, false);
		lftButtonOnScreen = NO_BUTTON;
	}
	#endregion
	
	
	#region utils
	/// <summary>
	/// Polls every 0.2 s until Get stops returning the key itself, which means the translations are
	/// available. Cam values other than 0, 1 or 2 leave the label unchanged.
	/// </summary>
	public IEnumerator setCamLabelText () {
		UILabel lbl = (UILabel)buttonCam.transform.Find ("Label").GetComponent (typeof(UILabel));
		while (string.Compare (Localization.instance.Get ("gp_camNear"), "gp_camNear") == 0 ) {
			yield return new WaitForSeconds (0.2f);
		}
		
		int cam = Configuration.instance.getGameCam ();
		if (cam == 0) lbl.text = Localization.instance.Get ("gp_camNear");
		else if (cam == 1) lbl.text = Localization.instance.Get ("gp_camMiddle");
		else if (cam == 2) lbl.text = Localization.instance.Get ("gp_camFar");

	}	
	#endregion
}
