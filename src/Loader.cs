/*
 * Runs in the loading scene: Start reads the scene name queued in ScenesManager, and the first
 * Update starts a coroutine that logs the switch, marks the scene as loaded and loads it by name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Loader : MonoBehaviour{
  private string loadingScene;
  private bool isLoading;
  private float minValue=0.2f;


  // Use this for initialization
  public virtual void  Awake (){
  }
  
  public virtual void  Start (){
    loadingScene=ScenesManager.getInstance().getSceneToLoad();
    isLoading=false;
  }
  
  // Update is called once per frame
  public virtual void  Update (){
	if(!isLoading) StartCoroutine(startLoading());
  }

  public virtual IEnumerator startLoading(){
    // Setting the flag first keeps Update from starting the coroutine again on later frames.
    isLoading=true;
    Tracker.instance.LogSwitchScene(loadingScene);
    ScenesManager.getInstance().sceneLoaded();
    Application.LoadLevel(loadingScene);
    yield return null;
  }
	
}
