/*
 * Runs the player name pane in two modes: a normal show that displays the stored name, and a
 * forced mode for a player with no name yet, which shows a tooltip and an empty label.
 * saveNamePlayer stores the entered name, undoes the darkening from darkScreen, turns input back
 * on and, in forced mode, shows the start buttons through GUIManager.
 */
using UnityEngine;
using System.Collections;

public class GUIName : MonoBehaviour {
	
	public GameObject namePaneObj;				//Name pane object
	
	public UILabel nameLbl;						//Name label object
	
	public UISprite darkenSprite;
	public UICamera uicamera;
	public GameObject tooltip;
	
	/// <summary>
	/// Set by showAsForceName; cleared by reset and after a name is saved.
	/// </summary>
	private bool forceName = false;
	
	private float reenableTimer = 0;
	
	//On Start
	public void Start () {
		
	}
	
	public void Update () {
		if (reenableTimer > 0)
			reenableTimer -= Time.deltaTime;
	}
	
	public void reset () {
		forceName = false;
		darkenSprite.enabled = false;
		NGUITools.SetActive (tooltip, false);
		NGUITools.SetActive (namePaneObj, false);
	}
	
	public void show () {
		NGUITools.SetActive (namePaneObj, true);
		nameLbl.text = MemoryManager.playerName;
	}
	
	public void showAsForceName () {
		forceName = true;
		NGUITools.SetActive (namePaneObj, true);
		NGUITools.SetActive (tooltip, true);
		nameLbl.text = string.Empty;
	}
	
	//Hide Name Pane
	public IEnumerator hide () {
		
		NGUITools.SetActive (namePaneObj, false);
		// Waits one frame so the method can run as a coroutine.
		yield return null;
		
	}
	
	public void saveNamePlayer (string name){
		
		MemoryManager.instance.setPlayerName (name);
		darkenSprite.enabled = false;
		uicamera.useTouch = true;
		uicamera.useMouse = true;
		
		if (forceName) {
			GUIManager.guiGameButtons.showStartButtons ();
			forceName = false;
		}
		
		// The GUI camera is found by name; if no object has that name, the step is skipped.
		if (GameObject.Find ("GUI_camera"))
			(GameObject.Find ("GUI_camera").GetComponent (typeof(UICamera)) as UICamera).enabled = true;
		
		
	}
	
	public void darkScreen () {
		// Does anything only on Android and iPhone, and only while the level is paused or idle.
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
			return;
		if (Level.instance.isPaused () || Level.instance.isIdle ()) {
			if (forceName)
				NGUITools.SetActive (tooltip, false);
			
			if (GameObject.Find ("GUI_camera"))
				(GameObject.Find ("GUI_camera").GetComponent (typeof(UICamera)) as UICamera).enabled = false;
			
			darkenSprite.enabled = true;
			
		}
		
	}
}
