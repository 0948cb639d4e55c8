/*
 * Toggles the level-selection UI root. It starts hidden in Awake, and MUIManager calls show and
 * hide as the level menu opens and closes.
 */
using UnityEngine;

public class MUILevelSelection : MonoBehaviour
{
	public GameObject       levelSelectionUI;
	public GameObject       lvlPane;
    public GameObject       lvlDark;
	

	// Use this for initialization
	public void  Awake (){
		NGUITools.SetActive( this.levelSelectionUI,  false);
	}
	

	public void  show (){
		NGUITools.SetActive( this.levelSelectionUI,  true);
    }

	public void  hide (){
		NGUITools.SetActive( this.levelSelectionUI,  false);
    }
    

}
