/*
 * Holds session settings and unlock progress. Its constructor runs once through the static
 * instance, reads saved progress, camera, character, sound and tutorial flags from MemoryManager,
 * and picks a resolution tier from the screen height. Menu code then changes world, difficulty,
 * camera and sound through it. The methods that start gameplay set currWorld and currDiff before
 * asking ScenesManager for the gameplay scene via the loading screen. Static fields such as
 * currChar and the upgrade stats are shared with other classes, and MemoryManager writes speed,
 * acceleration and handling during its own setup.
 */
using UnityEngine;

[System.Serializable]
public class Configuration{

	[System.NonSerialized]
	private const int height_HD = 1536;
	[System.NonSerialized]
	private const int height_MD = 768;
	[System.NonSerialized]
	private const int height_LD = 320;
	
	
	private int lastWorldUnlocked;
	private int lastDiffUnlocked;
	
	[System.NonSerialized]
	public static bool soundEnabled;
	
	[System.NonSerialized]
	private static int currResolution;
	[System.NonSerialized]
	private static int currCam;
	
	[System.NonSerialized]
	public static int level_1_condition = 5;
	[System.NonSerialized]
	public static int	level_2_condition = 3000;
	[System.NonSerialized]
	public static int char_purple_condition = 5000;
	[System.NonSerialized]
	public static int[] lvlOpenEasy = { 0, 1, 2, 3 };
	[System.NonSerialized]
	public static int[] lvlOpenMed = { 0, 1, 2, 3 };
	[System.NonSerialized]
	public static int[] lvlOpenExt = { 0, 1, 2, 3 };
	
	private int currWorld;
	private int currDiff;
	
	public bool showTuto;
	public bool showLevelSelection;
	
	public bool onTutorial;
	
	[System.NonSerialized]
	public static Configuration instance = new Configuration();
	
	
	[System.NonSerialized]
	public static int currChar;
	[System.NonSerialized]
	public static int speed;
	[System.NonSerialized]
	public static int acceleration;
	[System.NonSerialized]
	public static int handling;
	
	private Configuration () {
		instance = this;
		// Screen heights above 768 choose tier 0; every lower height chooses tier 1.
		if(Screen.height > height_MD){
			currResolution = 0;
		}else if(Screen.height > height_LD){
			currResolution = 1;
		}else{
			currResolution = 1;
		}
		
		
		Debug.Log("Resolution wxh: "+ Screen.width + "x" +Screen.height);
		
		// The first MemoryManager call here starts that class's static setup, which loads the
		// rankings and fills speed, acceleration and handling.
		lastWorldUnlocked = MemoryManager.getLastLevelUnlocked();
		lastDiffUnlocked = MemoryManager.getLastDiffUnlocked();
		currCam = MemoryManager.getPlayerPreferredCam();
		currChar = MemoryManager.getPlayerCharacterSelected();
		
		soundEnabled = MemoryManager.getSoundConfigured();
		// NGUI's global sound switch is set to match the saved preference from the start.
		NGUITools.soundEnabled = soundEnabled;
		currDiff =0;
		currWorld = 0;
		showLevelSelection = false;
		// The tutorial is offered until MemoryManager's tutorial-played flag has been saved.
		showTuto = !MemoryManager.getTutorialPlayed();
		
		
	}
	
	public virtual void OnDestroy(){
		// Persists the current camera choice; changes made by changeGameCam stay in memory until
		// this runs.
		MemoryManager.savePlayerPreferredCam(currCam);
	}
	
	public virtual bool mustShowTuto(){
		return showTuto;
	}
	
	/// <summary>
	/// Setting onTutorial makes Level.restartLevel take its tutorial branch. Gameplay loads
	/// through the loading screen.
	/// </summary>
	public virtual void showTutorialScreen(){
		onTutorial = true;
		currDiff =0;
		currWorld = 0;
		showTuto = false;
		showLevelSelection = true;
		ScenesManager.getInstance().switchToScene((int)Scenes.gameplay, true);
		
		Tracker.instance.LogTutorialView();
		
		
	}
	
	public virtual void setSelectedWorld(int world){
		currWorld = world;
	}
	
	public virtual int getCurrentWorld(){
		return currWorld;
	}
	
	public virtual int getGameCam(){
		return currCam;
	}
	
	public virtual void changeGameCam(){
		// Cycles through camera modes 0, 1, 2 and back to 0.
		currCam++;
		if(currCam > 2){
			currCam = 0;
		}
	}
	
	public virtual int getLastWorldUnlocked(){
		return lastWorldUnlocked;
	}
	
	
	public virtual void unlockNextWorld(){
		// World and difficulty advance together until difficulty reaches 2. Starting from world 0,
		// difficulty 0, successive calls give (1,1), (2,2), then (3,2). Each value is written to
		// storage as it changes.
		lastWorldUnlocked++;
		if(lastDiffUnlocked < 2){
			lastDiffUnlocked++;
			MemoryManager.unlockDiff(lastDiffUnlocked);
		}
		MemoryManager.unlockLevel(lastWorldUnlocked);
	}
	
	public virtual int getLastDiffUnlocked(){
		return lastDiffUnlocked;
	}
	
	
	public virtual void setLevelDiff(int diff){
		currDiff= diff;
	}
	
	public virtual int getLevelDiff(){
		return currDiff;
	}
	
	public virtual void playNextUnlockedLevel(){
		// Starts the furthest unlocked world at the furthest unlocked difficulty, going through
		// the loading screen.
		currWorld = lastWorldUnlocked;
		currDiff = lastDiffUnlocked;
		ScenesManager.getInstance().switchToScene((int)Scenes.gameplay, true);
	}
	
	
	public virtual void toogleSound(){
		// Flips sound, saves it, applies it to NGUI and reports the new state to the tracker.
		soundEnabled = !soundEnabled;
		MemoryManager.saveSoundConfigured(soundEnabled);
		NGUITools.soundEnabled = soundEnabled;
		Tracker.instance.LogSoundStatus(soundEnabled);
	}
	
}
