/*
 * Drives the character-selection pane. Awake publishes the component through the static instance,
 * hides the pane and stops the particle emitter. show redraws the stat stars from Configuration.
 * changeCharacter switches the selected character and plays a short particle burst.
 * showLockedMessage replaces the stats with a localized locked notice. hide only logs the current
 * character; MUIManager.back saves the selection after calling it.
 */
using UnityEngine;
using System.Collections;

public class MUICharSelection : MonoBehaviour
{
	public GameObject 		charMenuContainer;
    public GameObject lockedPane;
	
	/// <summary>
	/// Assigned in Awake, so the component that woke last is the one other code reaches.
	/// </summary>
	public static MUICharSelection instance;
	
	public GameObject statsPane;

    public ParticleEmitter emitter;



    // Use this for initialization
    public void Awake ()
    {
        MUICharSelection.instance = this;
		NGUITools.SetActive(this.charMenuContainer, false);
        emitter.emit = false;
    }

	public void show ()
	{
		NGUITools.SetActive(this.charMenuContainer, true);
		NGUITools.SetActive(this.lockedPane, false);
		// Passes the current Configuration values back in, so this only redraws the stars.
		this.setStats(true, Configuration.speed, Configuration.acceleration, Configuration.handling);
	}

	public void hide ()
	{
		NGUITools.SetActive(this.charMenuContainer, false);
		MemoryManager.setCharacterToLog(Configuration.currChar);

	}
    public void showLockedMessage(int chId)
    {
        NGUITools.SetActive(this.lockedPane, true);
        // The key is built from the id, e.g. chId 2 gives "mm_char_2_locked". The resulting text
        // is passed to Get a second time before it is shown.
        string text =Localization.instance.Get("mm_char_" + chId + "_locked");
        // Only character 3's message has its "_c_" placeholder filled with char_purple_condition.
        if (chId == 3)
            text = text.Replace("_c_", string.Empty + Configuration.char_purple_condition);

        ((UILabel)this.lockedPane.GetComponent(typeof(UILabel))).text = Localization.instance.Get(text);
        // The stats pane is hidden while the locked notice is visible.
        NGUITools.SetActive(this.statsPane, false);


    }

    /// <summary>
    /// A coroutine, so callers must start it with StartCoroutine for the emitter to be switched off
    /// again.
    /// </summary>
    public IEnumerator changeCharacter(int chId)
    {
        NGUITools.SetActive(this.lockedPane, false);
        Configuration.currChar = chId;
        MCharAnimationController.instance.changeCharacter();

        this.emitter.emit = true;
        // The burst lasts half of the emitter's minEnergy, e.g. a minEnergy of 1 gives 0.5 s of
        // emission.
        yield return new WaitForSeconds(this.emitter.minEnergy/2);
        this.emitter.emit = false;
    }

	/// <summary>
	/// Writes the three values to Configuration first, then, if asked, lights star i of each row
	/// when i is at most that value. For example, vel = 2 lights speed stars 1 and 2 and hides star
	/// 3. Values of 0 or less light none, and values above 3 light all three.
	/// </summary>
	public void setStats(bool updateInterfaz, int vel, int acc, int hand)
	{
        Configuration.speed = vel;
        Configuration.acceleration = acc;
        Configuration.handling= hand;
		
		if(updateInterfaz)
		{
			NGUITools.SetActive(this.statsPane, true);
			
			for(int i = 1; i <= 3; i++)
			{	
				// Star sprites are looked up by child name on every pass, so the children must be
				// named with the suffixes _1 to _3.
				if( i <= vel) ((UISprite)this.statsPane.transform.Find("0_speed_star_" + i).GetComponent(typeof(UISprite))).enabled = true;
				else ((UISprite)this.statsPane.transform.Find("0_speed_star_" + i).GetComponent(typeof(UISprite))).enabled = false;
				
				if( i <= acc) ((UISprite)this.statsPane.transform.Find("1_acc_star_" + i).GetComponent(typeof(UISprite))).enabled = true;
				else ((UISprite)this.statsPane.transform.Find("1_acc_star_" + i).GetComponent(typeof(UISprite))).enabled = false;
				
				if( i <= hand) ((UISprite)this.statsPane.transform.Find("2_hand_star_" + i).GetComponent(typeof(UISprite))).enabled = true;
				else ((UISprite)this.statsPane.transform.Find("2_hand_star_" + i).GetComponent(typeof(UISprite))).enabled = false;
		}
		}
		
	}
}
