/*
 * Drives a world button on the level selection screen: each enable locks or unlocks it against the
 * last unlocked world, a click reveals the difficulty buttons the player has unlocked, and each
 * difficulty button stores its choice and starts gameplay. A static id shared by all items records
 * the selection, so choosing one item collapses any other on its next Update.
 */
using UnityEngine;

[System.Serializable]
//Control level button behavior
public class LevelItem : MonoBehaviour
{
	public int levelId;		//Identificador del nivel
	public UISprite cover;
	public UISprite lockBack;
	public UISprite alock;
	public GameObject buttons;
	public BoxCollider itemCollider;
	
	private bool isEnabled=false;
	private bool isSelected=false;
	private bool checkEnabled;
	
	[System.NonSerialized]
	private static int currentIdSelected;
	
	
	public GameObject levelTitle;
	public GameObject buttEasy;
	public GameObject buttMedium;
	public GameObject buttHard;
	public bool checkSharedLevel=false;
	public AudioClip sfxAudio;
	
    public LevelItem(){
    }
	
	public virtual void  OnEnable (){
		checkEnabled=true;
		checkSharedLevel=false;
	}
	
	public virtual void  Update (){
		if(checkEnabled){
			checkEnabled=false;
			// A world is open when its id is not above the last unlocked one; with 2 unlocked, ids
			// 0 to 2 open and 3 stays locked.
			isEnabled = levelId <= Configuration.instance.getLastWorldUnlocked();
			lockBack.enabled=!isEnabled;
			alock.enabled=!isEnabled;
			unselect();
			// This must come after unselect, which turns the collider on, so that locked worlds
			// end with it off and cannot be clicked.
			itemCollider.enabled=isEnabled;
		}
		// currentIdSelected is shared by every item, so a click on another world closes this one
		// within a frame.
		if(isSelected && currentIdSelected != levelId){
			unselect();
		}
	}
	
	/// <summary>
	/// NGUI sends OnClick to the tapped collider, which only an unlocked world keeps enabled.
	/// </summary>
	public virtual void  OnClick (){
		cover.enabled=true;
		isSelected=true;
		currentIdSelected=levelId;
		
		NGUITools.SetActive(buttons,true);
		// Medium needs difficulty 1 unlocked and hard needs 2; easy gets no check here.
		NGUITools.SetActive(buttMedium, Configuration.instance.getLastDiffUnlocked() >= 1);
		NGUITools.SetActive(buttHard, Configuration.instance.getLastDiffUnlocked() >= 2);
		// Turning the collider off keeps further taps on this item from running OnClick again
		// until unselect turns it back on.
		itemCollider.enabled=false;
		NGUITools.PlaySound(sfxAudio);
	}
	
	public virtual void  unselect (){
		cover.enabled=false;
		isSelected=false;
		
		NGUITools.SetActive(buttons,false);
		itemCollider.enabled=true;
	}
	
	public virtual void  startEasy (){
		Configuration.instance.setLevelDiff(0);
		startGame();
	}

	public virtual void  startNormal (){
		Configuration.instance.setLevelDiff(1);
		startGame();
	}
	
	public virtual void  startHard (){
		Configuration.instance.setLevelDiff(2);
		startGame();
	}
	
	/// <summary>
	/// The difficulty was set by the caller just before; storing the world as well means both are
	/// in Configuration when the gameplay scene is requested.
	/// </summary>
	private void  startGame (){
		Configuration.instance.setSelectedWorld(levelId);
		
		Tracker.instance.LogScenario(levelId);
		ScenesManager.getInstance().switchToScene((int)Scenes.gameplay, true);
	}
}
