/*
 * Persists game data in PlayerPrefs: progress, settings, selected and unlocked characters, upgrade
 * stats, analytics counters, and three ten-entry high-score tables, one per difficulty. Its
 * constructor runs when the static instance is created. It loads the player name, character mask
 * and stats, reads the ranking tables into static arrays, reports and resets the play counter, and
 * sets up the tracker user id. Most accessors read or write a single key directly. The ranking
 * arrays stay in memory and are rewritten to their indexed keys only when a result enters a table.
 */
using UnityEngine;

[System.Serializable]
public class MemoryManager {
	
	[ System.NonSerialized ]
	public static int NUMBER_OF_SAVES = 10;
	
	
	[ System.NonSerialized ]
	public static string playerName;
	[ System.NonSerialized ]
	public static string DEFAULT_NAME = "@#¢|@0$$$";
	[ System.NonSerialized ]
	private static string keyPlayerName = "kPl_Nm";
	
	// Identificamos a los usuarios
	[ System.NonSerialized ]
	private static string keyUserID = "kUser_ID";
	
	[ System.NonSerialized ]
	private static string keyLevelUnlock = "Lvl";
	[ System.NonSerialized ]
	private static string keyDiffUnlock = "Diff";
	[ System.NonSerialized ]
	private static string keySoundEnabled = "Sfx";
	
	[ System.NonSerialized ]
	private static string keyCamPrefered = "Cam";
	
	[ System.NonSerialized ]
	private static string keyTutorialPlayed = "Tut";
	
		// Se usa seleccionar el personaje del gameplay
	[ System.NonSerialized ]
	private static string keyCharSelected = "S_CH";

	// Personajes desbloqueados
	[ System.NonSerialized ]
	private static string keyCharsUnlocked = "U_CH";
	[ System.NonSerialized ]
	public static int UNLOCKED_CHARS;
	
	
	// Logging selected character
	
	[ System.NonSerialized ]
	private static string keyLogCharacterChanged = "L_char";
	
	[ System.NonSerialized ]
	private static string keyLogInfo = "L_info";
	
	[ System.NonSerialized ]
	private static string keyLogPlayCounter = "L_playCount";
	
	// Personaje mejorable
	[ System.NonSerialized ]
	private static string keySpeed = "spe";
	[ System.NonSerialized ]
	private static string keyAcc = "acc";	
	[ System.NonSerialized ]
	private static string keyHand = "hand";	
	
	
	[ System.NonSerialized ]
	private static string keyPointsNameEasy = "kP_Nm_e";
	[ System.NonSerialized ]
	private static string keyPointsValueEasy = "kP_Vl_e";
	[ System.NonSerialized ]
	private static string keyPointsNameMedium = "kP_Nm_m";
	[ System.NonSerialized ]
	private static string keyPointsValueMedium = "kP_Vl_m";
	[ System.NonSerialized ]
	private static string keyPointsNameHard = "kP_Nm_h";
	[ System.NonSerialized ]
	private static string keyPointsValueHard = "kP_Vl_h";

	
	[ System.NonSerialized ]
	private static string[] topPointsNamesEasy;
	[ System.NonSerialized ]
	private static int[] topPointsValuesEasy;
	
	[ System.NonSerialized ]
	private static string[] topPointsNamesMedium;
	[ System.NonSerialized ]
	private static int[] topPointsValuesMedium;
	
	[ System.NonSerialized ]
	private static string[] topPointsNamesHard;
	[ System.NonSerialized ]
	private static int[] topPointsValuesHard;
	
	
	/// <summary>
	/// Static initializers run in textual order, so this field must stay below the key fields the
	/// constructor reads.
	/// </summary>
	[ System.NonSerialized ]
	public static MemoryManager instance = new MemoryManager();
	
	private MemoryManager () {
		instance = this;
		playerName = PlayerPrefs.GetString( keyPlayerName );
		
		// The default mask 0b11 unlocks characters 0 and 1.
		UNLOCKED_CHARS = PlayerPrefs.GetInt(keyCharsUnlocked, (1<<0) | (1<<1));
		
		if( PlayerPrefs.GetInt("shared",0) == 1){
			// unlockChar changes only the in-memory mask, so this is reapplied on each start while
			// the flag is set.
			unlockChar(2);
		}
		
				
		// An empty or missing name is replaced by DEFAULT_NAME and saved.
		if( string.IsNullOrEmpty (playerName)){
			setPlayerName( DEFAULT_NAME );
		}
		
		// Upgrade stats default to speed 2, acceleration 1 and handling 1 when nothing is saved.
		Configuration.speed = PlayerPrefs.GetInt(keySpeed,2);
		Configuration.acceleration = PlayerPrefs.GetInt(keyAcc,1);
		Configuration.handling = PlayerPrefs.GetInt(keyHand,1);
		
		
		
		loadRanking();
		
		logPlayCounter();
		
		loadUserID();
	}
	
	
	// Metodos para guardar y cargar datos
	
	public static int getMemInt(string key){
		return PlayerPrefs.GetInt(key, 0);
	}
	
	public static int getLastLevelUnlocked(){
		return PlayerPrefs.GetInt(keyLevelUnlock, 0);
	}
	
	public static void unlockLevel(int lvl){
		PlayerPrefs.SetInt(keyLevelUnlock, lvl);
	}
	
	public static int getLastDiffUnlocked(){
		return PlayerPrefs.GetInt(keyDiffUnlock,0);
	}
	
	public static void unlockDiff(int diff){
		PlayerPrefs.SetInt(keyDiffUnlock, diff);
	}
	
	public static int getPlayerPreferredCam(){
		return PlayerPrefs.GetInt(keyCamPrefered, 0);
	}
	
	public static void savePlayerPreferredCam(int cam){
		PlayerPrefs.SetInt(keyCamPrefered, cam);
	}

	
	public static bool getSoundConfigured(){
		return PlayerPrefs.GetInt( keySoundEnabled, 1) != 0;
	}
	
	public static void saveSoundConfigured( bool enabled){
		PlayerPrefs.SetInt( keySoundEnabled, enabled == true ? 1: 0);
	}
	
	
	public static bool getTutorialPlayed(){
		return PlayerPrefs.GetInt(keyTutorialPlayed, 0) != 0;
	}
	
	public static void saveTutorialPlayed(){
		PlayerPrefs.SetInt( keyTutorialPlayed, 1);
	}
	
	
	public static int getPlayerCharacterSelected(){
		return PlayerPrefs.GetInt(keyCharSelected, 0);
	}
	
	
	public static void savePlayerCharacterSelection( int ch){
		// Also stores the current upgrade stats from Configuration alongside the choice.
		PlayerPrefs.SetInt(keyCharSelected, ch);
		PlayerPrefs.SetInt(keySpeed, Configuration.speed);
		PlayerPrefs.SetInt(keyAcc, Configuration.acceleration);
		PlayerPrefs.SetInt(keyHand, Configuration.handling);
	}
	
	public virtual bool isCharLocked( int chId){
		// Tests the character's bit: with mask 3, id 2 checks 3 & 4 = 0, so that character is
		// locked.
		return ( UNLOCKED_CHARS & (1<<chId)) ==0;
	}
	
	public static void unlockCharacter( int ch){
		// Sets the bit and persists the whole mask, unlike unlockChar.
		UNLOCKED_CHARS |= (1<<ch);
		PlayerPrefs.SetInt(keyCharsUnlocked, UNLOCKED_CHARS);
	}
	
	
	public static void logCharacterSelected(){
		int ch = PlayerPrefs.GetInt(keyLogCharacterChanged, -1);
		// -1 means nothing to send. Resetting the key to -1 keeps each selection from being
		// reported twice.
		if( ch >= 0){
			Tracker.instance.LogCharacter( ch );
			PlayerPrefs.SetInt(keyLogCharacterChanged, -1);
		}
	}
	
	public static void setCharacterToLog( int chId){
		PlayerPrefs.SetInt(keyLogCharacterChanged, chId);
	}
	
	public static void logInfo(){
		// Reports the info view only the first time; the flag then stays at 1.
		if( PlayerPrefs.GetInt(keyLogInfo, 0) ==0){
			Tracker.instance.LogInfoView();
			PlayerPrefs.SetInt(keyLogInfo, 1);
		}
	}
	
	
	public virtual void unlockChar(int chId){
		UNLOCKED_CHARS |= (1<<chId);
	}

	//--- Para trackear cuantas veces vuelven a jugar

	public static void logPlayCounter(){
		// Reports the plays counted since the last launch, if any, then resets the count to zero.
		// increasePlayCounter adds one per call.
		int playCount=0;
		if( PlayerPrefs.GetInt(keyLogPlayCounter, 0) >0){
			playCount = PlayerPrefs.GetInt(keyLogPlayCounter, 0);
			Tracker.instance.LogPlayAgainCounter( playCount );
		}
		PlayerPrefs.SetInt(keyLogPlayCounter, 0);
		Debug.Log("Log PlayCount:"+playCount);
	}

	public static void increasePlayCounter(){
		int value=0;
		value = PlayerPrefs.GetInt(keyLogPlayCounter, 0);
		value++;
		PlayerPrefs.SetInt(keyLogPlayCounter, value);
		Debug.Log("Ahora PlayCount es:"+value);
	}
	
	private static void loadUserID(){
		string userID=null;
		// An empty stored id means none exists yet, so the tracker creates one and it is saved.
		// Otherwise the saved id is handed to the tracker.
		userID = PlayerPrefs.GetString(keyUserID, string.Empty);
		if(userID.Equals(string.Empty)){
			userID = Tracker.instance.CreateNewUserID();		
			PlayerPrefs.SetString(keyUserID, userID);
		}else{
			Tracker.instance.setUserID( userID );
		}
	}
	
	///--- Gestionar Record de puntuaciones
	
	public static bool saveGameplayResult(int points, int gameDiff){
		// The per-level best uses the localized text of mm_ranking_lvl_N as its key, where N =
		// gameDiff * 8 + current world; mode 1, world 3 gives N = 11. A missing key reads as 0.
		string lvlName = Localization.instance.Get("mm_ranking_lvl_" + (gameDiff * 8 + Configuration.instance.getCurrentWorld()));
		if (points > getMemInt(lvlName)) PlayerPrefs.SetInt(lvlName, points);
		int newPos=0;
		bool positionFounded = false;
		int offset=0;
		int i=0;
		int[] topPointsValue = null;
		string[] topPointsName = null;
		string topPointsTableName = null;
		string topPointsTableValue = null;
		// Only 0, 1 and 2 select a table. The locals alias the static arrays, so the edits below
		// change the loaded ranking directly.
		switch (gameDiff){
		case 0:
			topPointsValue = topPointsValuesEasy;
			topPointsName = topPointsNamesEasy;
			topPointsTableName = keyPointsNameEasy;
			topPointsTableValue = keyPointsValueEasy;
			
			break;
		case 1:
			topPointsValue = topPointsValuesMedium;
			topPointsName = topPointsNamesMedium;
			topPointsTableName = keyPointsNameMedium;
			topPointsTableValue = keyPointsValueMedium;
			
			break;
		case 2:
			topPointsValue = topPointsValuesHard;
			topPointsName = topPointsNamesHard;
			topPointsTableName = keyPointsNameHard;
			topPointsTableValue = keyPointsValueHard;
			break;
		default:
			break;
		}
		
		// Check if the player got to the hall of the fame
		
		for(i=0; i < NUMBER_OF_SAVES && !positionFounded; i++)
		{
			// The strict comparison puts a tie below the existing entry. A table [500, 300, 100,
			// 0, ...] with 300 points stops at index 2.
			if (points > topPointsValue[i])
			{
				newPos = i;
				positionFounded = true;
			}
		}
		
		if ( positionFounded )
		{
			
			string[] tempNamePoints = new string[NUMBER_OF_SAVES];
			int[] tempValuePoints = new int[NUMBER_OF_SAVES];
			
			//Existing entry - save it our map
			tempNamePoints[newPos] = playerName;
			tempValuePoints[newPos] = points;
			
			// Entries before newPos keep their index and the rest shift down one; the old last
			// entry at index 9 is dropped.
			for (i = 0; i < NUMBER_OF_SAVES-1; i++)
				
			{
				if (i < newPos) offset=0; else offset = 1;
				tempNamePoints[i + offset] = topPointsName[i];
				tempValuePoints[i + offset] = topPointsValue[i];
			}
			
			//Now reassign it back to our "official" arrays
			for (i = 0; i < NUMBER_OF_SAVES; i++)
			{
				topPointsName[i] = tempNamePoints[i];
				
				topPointsValue[i] = tempValuePoints[i];
			}
			
			
		}
		
		if ( positionFounded ){
			// Writes all ten slots under the table key plus an underscore and the index, the same
			// keys loadRanking reads.
			for (i = 0; i < NUMBER_OF_SAVES; i++) {
				PlayerPrefs.SetString(topPointsTableName+"_"+i, topPointsName[i] ) ;
				PlayerPrefs.SetInt(topPointsTableValue+"_"+i, topPointsValue[i]);
			}
		}
		
		if( positionFounded ){
			PlayerPrefs.Save();
		}
		return positionFounded;
		
	}
	
	public static void loadRanking(){
		// Missing slots load as an empty name and value 0, which getNumberOfSavesOnRank treats as
		// unused.
		topPointsNamesEasy = new string[NUMBER_OF_SAVES];
		topPointsValuesEasy = new int[NUMBER_OF_SAVES];
		topPointsNamesMedium = new string[NUMBER_OF_SAVES];
		topPointsValuesMedium = new int[NUMBER_OF_SAVES];
		topPointsNamesHard = new string[NUMBER_OF_SAVES];
		topPointsValuesHard = new int[NUMBER_OF_SAVES];
		
		
		int i=0;
		for (i = 0;i < NUMBER_OF_SAVES; i++)
		{
			topPointsNamesEasy[i] = (PlayerPrefs.GetString(keyPointsNameEasy+"_"+i));
			topPointsValuesEasy[i] = (PlayerPrefs.GetInt(keyPointsValueEasy+"_"+i));
			
			topPointsNamesMedium[i] = (PlayerPrefs.GetString(keyPointsNameMedium+"_"+i));
			topPointsValuesMedium[i] = (PlayerPrefs.GetInt(keyPointsValueMedium+"_"+i));
			
			topPointsNamesHard[i] = (PlayerPrefs.GetString(keyPointsNameHard+"_"+i));
			topPointsValuesHard[i] = (PlayerPrefs.GetInt(keyPointsValueHard+"_"+i));
			
		}
	}
	
	public virtual void setPlayerName( string newName ){
		Debug.Log("Saved name: "+ newName );
		playerName = newName;
		PlayerPrefs.SetString( keyPlayerName, playerName );
	}
	
	public static string getPlayerName(){
		return playerName;
	}
	
	public static string recordPointsName(int pos, int gameDiff){
		// pos must be 0 to NUMBER_OF_SAVES-1; an unknown mode returns the string "0".
		string line = "0";
		switch (gameDiff){
			case 0:
				line = topPointsNamesEasy[ pos];
				break;
			case 1:
				line = topPointsNamesMedium[ pos];
				break;
			case 2:
				line = topPointsNamesHard[ pos];
				break;			
			default:
			
				break;
		}
		return line;
	}
	
	public static int recordPointsValue(int pos, int gameDiff){
		// Unknown modes return 0. restartLevel uses position 0 as the record to beat.
		int line = 0;
		switch (gameDiff){
			case 0:
				line = topPointsValuesEasy[ pos];
				break;
			case 1:
				line = topPointsValuesMedium[ pos];
				break;
			case 2:
				line = topPointsValuesHard[ pos];
				break;			
			default:
			
				break;
		}
		return line;
	}
	
	public static int getNumberOfSavesOnRank(int gameDiff){
		// Counts the slots with a positive score in the chosen table.
		int n =  0;
		for(int i =0; i < NUMBER_OF_SAVES; i++){
		switch (gameDiff){
			case 0:
				if(topPointsValuesEasy[ i] > 0){
					n++;
				}
				break;
			case 1:
				if(topPointsValuesMedium[ i] > 0){
					n++;
				}
				break;
			case 2:
				if(topPointsValuesHard[ i] > 0){
					n++;
				}
				break;			
			default:
			
				break;
			}
		}
		return n;
	}
	
}
