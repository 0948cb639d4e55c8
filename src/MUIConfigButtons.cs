/*
 * Runs the config wheel button that pops out the sound, info and language buttons. showingButtons
 * records whether the sub-buttons are open, and configPressed toggles them only while none of the
 * four animations is playing. hide closes them with reversed animations and sets disable. Update
 * then waits for every animation to stop before deactivating all four objects. show reactivates
 * them in the closed state and refreshes the language flag and the sound icon.
 */
using UnityEngine;

public class MUIConfigButtons : MonoBehaviour
{
	public GameObject buttConfig;
	public GameObject buttSound;
	public GameObject buttInfo;
	public GameObject buttLang;
	
	/// <summary>
	/// True while the sub-buttons are popped out. showButtons and hideButtons set it, and show
	/// resets it to false.
	/// </summary>
	private bool showingButtons;
	/// <summary>
	/// Set by hide. It means that all buttons are to be deactivated once no animation is playing.
	/// </summary>
	private bool disable;

	// Use this for initialization
	public void Awake (){
		NGUITools.SetActive(this.buttConfig, false);
		NGUITools.SetActive(this.buttSound, false);
		NGUITools.SetActive(this.buttInfo, false);
		NGUITools.SetActive(this.buttLang, false);

        disable = false;
	}

	// Update is called once per frame
	public void Update (){
		// Deactivation waits for the animations so the reverse pop started by hide can finish
		// playing first.
		if(this.disable && !this.buttonsAnimating())
		{
			this.disable = false;
			this.buttSound.animation.Stop("PopSound");
			this.buttInfo.animation.Stop("PopInfo");
			this.buttLang.animation.Stop("PopLang");
			NGUITools.SetActive(this.buttConfig, false);
			NGUITools.SetActive(this.buttSound, false);
			NGUITools.SetActive(this.buttInfo, false);
			NGUITools.SetActive(this.buttLang, false);
			NGUITools.SetActive(this.buttConfig, false);

		}
	}
	
	public void show ()
	{
		// The sub-buttons are activated with their pop clips stopped, and showingButtons is set to
		// false. The first configPressed afterwards plays the pop-out.
		NGUITools.SetActive(this.buttSound, true);
		NGUITools.SetActive(this.buttInfo, true);
		NGUITools.SetActive(this.buttLang, true);
		this.buttSound.animation.Stop("PopSound");
		this.buttInfo.animation.Stop("PopInfo");
		this.buttLang.animation.Stop("PopLang");
		this.setFlag();
			
		this.showingButtons = false;
		// The config button is activated last, after the flag and sub-button state are set.
		NGUITools.SetActive(this.buttConfig, true);
		((ButtSoundEnabled)this.buttSound.GetComponent(typeof(ButtSoundEnabled))).toogleIcon();
	}
	
	public void hide ()
	{
		if(this.showingButtons) this.hideButtons();
        this.disable = true;
		
	}
		
	public void configPressed ()
	{
		// Presses that arrive while any button is still animating are ignored, so a toggle never
		// starts halfway through a pop.
		if(!this.buttonsAnimating())
		{
			if(this.showingButtons)	this.hideButtons();
			else this.showButtons();
		}
	}
	
	private void showButtons ()
	{
		this.showingButtons = true;

		// Each clip is rewound to time 0 before Play. Play with no clip name plays the object's
		// default clip. The wheel runs at 1.5 times speed.
		this.buttConfig.animation["ConfigWheel"].speed = 1.5f;
		this.buttConfig.animation["ConfigWheel"].time = 0;
		this.buttConfig.animation.Play();

		this.buttSound.animation["PopSound"].speed = 1;
		this.buttSound.animation["PopSound"].time = 0;
		this.buttSound.animation.Play();
		this.buttInfo.animation["PopInfo"].speed = 1;
		this.buttInfo.animation["PopInfo"].time = 0;
		this.buttInfo.animation.Play();
		this.buttLang.animation["PopLang"].speed = 1;
		this.buttLang.animation["PopLang"].time = 0;
		this.buttLang.animation.Play();
		
	}
	
	private void hideButtons ()
	{
		this.showingButtons = false;

		// Speed -1 with time set to the clip length plays the clip backwards from its end. For
		// example, a 0.4 s clip runs from 0.4 s down to 0.
		this.buttConfig.animation["ConfigWheel"].speed = -1;
		this.buttConfig.animation["ConfigWheel"].time = this.buttConfig.animation["ConfigWheel"].length;
		this.buttConfig.animation.Play("ConfigWheel");
		
		this.buttSound.animation["PopSound"].speed = -1;
		this.buttSound.animation["PopSound"].time = this.buttSound.animation["PopSound"].length;
		this.buttSound.animation.Play("PopSound");
		this.buttInfo.animation["PopInfo"].speed = -1;
		this.buttInfo.animation["PopInfo"].time = this.buttInfo.animation["PopInfo"].length;
		this.buttInfo.animation.Play("PopInfo");
		this.buttLang.animation["PopLang"].speed = -1;
		this.buttLang.animation["PopLang"].time = this.buttLang.animation["PopLang"].length;
		this.buttLang.animation.Play("PopLang");
	}
	
	private void setFlag(){
		// Both objects are found by name on every call. The sprite name follows the language code,
		// e.g. "en" becomes "Lang_en_icon".
		string lang = ((Localization)GameObject.Find("Localization").GetComponent(typeof(Localization))).currentLanguage;
		UISprite flag =(UISprite)GameObject.Find("flag").GetComponent(typeof(UISprite));
		flag.spriteName = "Lang_" + lang + "_icon";
	}

	/// <summary>
	/// Returns true if any of the four animation components is playing. Once one is found playing,
	/// the remaining checks are skipped.
	/// </summary>
	public bool buttonsAnimating ()
	{

		bool playing = this.buttConfig.animation.isPlaying;
		if(!playing) playing = this.buttSound.animation.isPlaying;
		if(!playing) playing = this.buttInfo.animation.isPlaying;
		if(!playing) playing = this.buttLang.animation.isPlaying;
		
		return playing;

	}
}
