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
	
	/// <summary>
	/// A repeat of the current scene only logs an error and still loads. With showLoading, the
	/// Loading scene opens and the target is kept for getSceneToLoad.
	/// </summary>
	public virtual void switchToScene( int sceneId, bool showLoading){
		
		if( sceneId == currentScene ){
			Debug.LogError("The scene is already on screen, it cannot be loaded again");
		}
		
		string sceneName = null;
		if( showLoading ){
			sceneToLoad = sceneId;
			sceneName = getSceneName( 0 );
		}else{
			sceneName = getSceneName( sceneId );
		}
		Tracker.instance.LogSwitchScene(sceneName);
		Application.LoadLevel( sceneName );
	}
	
	public virtual string getSceneName( int sceneId){
		string name = null ;
		// Ids outside 0–3 return null.
		switch (sceneId){
			case 0:
				name = "Loading";
				break;	
			case 1:
				name = "Bridafen";
				break;
			case 2:
				name = "MainMenu";
				break;
			case 3:
				name = "Gameplay";
				break;
		}
		return name;
	}
	
	public virtual string getSceneToLoad(){
		return getSceneName(sceneToLoad);
	}
	
	public virtual void sceneLoaded(){
		// Only loads through the loading screen update currentScene.
		currentScene = sceneToLoad;
	}
}
