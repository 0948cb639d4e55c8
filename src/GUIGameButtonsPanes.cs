/*
 * Shows and hides the gameplay button panes. reset turns every button and pane off and marks both
 * side slots as empty. showStartButtons and showPauseButtons turn on the big pane and start the
 * coroutine that brings up the start or resume button. The pause path also opens the menu pane.
 */
using UnityEngine;

public partial class GUIGameButtons {
	
	public void reset () {
		// NO_BUTTON marks a side slot as holding no button.
		rgtButtonOnScreen = NO_BUTTON;
		lftButtonOnScreen = NO_BUTTON;
		NGUITools.SetActive(buttonStart, false);
		NGUITools.SetActive(buttonResume, false);
		NGUITools.SetActive(buttonPause, false);
		NGUITools.SetActive(buttonCam, false);
		NGUITools.SetActive(bigButtonsPaneObj, false);
		NGUITools.SetActive(menuButtonsPaneObj, false);
		NGUITools.SetActive(rgtButtonsPaneObj, false);
		NGUITools.SetActive(lftButtonsPaneObj, false);
	}
	
	public void showStartButtons () {
		NGUITools.SetActive(bigButtonsPaneObj, true);
		StartCoroutine(showRgtButton(GameController.BUTTON_START));
	}
	
	public void showPauseButtons () {
		NGUITools.SetActive(bigButtonsPaneObj, true);
		StartCoroutine(showRgtButton(GameController.BUTTON_RESUME));
		showMenu ();
	}
	
	void showMenu () {
		// When the menu pane opens, the sound button's icon is updated through its
		// ButtSoundEnabled.
		NGUITools.SetActive(menuButtonsPaneObj, true);
		((ButtSoundEnabled)buttonSound.GetComponent(typeof(ButtSoundEnabled))).toogleIcon();
	}
}
