/*
 * Loads scenes by id, either directly or through the Loading scene. On the loading path,
 * switchToScene stores the target and loads Loading; getSceneToLoad names that target, and
 * sceneLoaded marks it current.
 */
using UnityEngine;

[System.Serializable]
public class ScenesManager{
	
	int currentScene;
	int sceneToLoad;
	bool showLoading;
	
	[System.NonSerialized]
	private static ScenesManager instance = new ScenesManager();
	
	private ScenesManager(){
		instance = this;
	}
	
	public static ScenesManager getInstance(){
		return instance;
	}
	
	public virtual void switchToScene( int sceneId, bool showLoading){
		
		// The check only logs; the load below still happens. currentScene changes only through
		// sceneLoaded.
		if( sceneId == currentScene ){
			Debug.LogError("The scene is already on screen, it cannot be loaded again");
		}
		
		string sceneName = null;
		if( showLoading ){
			sceneToLoad = sceneId;
			sceneName = getSceneName( (int)Scenes.loading );
		}else{
			sceneName = getSceneName( sceneId );
		}
		Tracker.instance.LogSwitchScene(sceneName);
		Application.LoadLevel( sceneName );
	}
	
	public virtual string getSceneName( int sceneId){
		string name = null ;
		// Unknown ids yield null.
		switch (sceneId){
			case (int)Scenes.loading:
				name = "Loading";
				break;	
			case (int)Scenes.bridafen:
				name = "Bridafen";
				break;
			case (int)Scenes.mainMenu:
				name = "MainMenu";
				break;
			case (int)Scenes.gameplay:
				name = "Gameplay";
				break;
		}
		return name;
	}
	
	public virtual string getSceneToLoad(){
		return getSceneName(sceneToLoad);
	}
	
	public virtual void sceneLoaded(){
		currentScene = sceneToLoad;
	}
}
