/*
 * Shows or hides the pane's title and back objects together, and the character only when the flag
 * passed to the last hideAll converts to true; showAll also runs on Awake.
 */
using UnityEngine;

[System.Serializable]
public class MUICenterPane : MonoBehaviour{
	public GameObject character;
	public GameObject title;
	public GameObject back;
	
	private bool isHidden;
	private object characterHidden;
	
	
	// Use this for initialization
	public virtual void  Awake (){
		showAll();
	}
	
	public virtual void  hideAll (object includeCharacter){
		// The flag is kept so that showAll turns the character back on only when hideAll had
		// turned it off.
		characterHidden=includeCharacter;
		if( Boo.Lang.Runtime.RuntimeServices.ToBool(characterHidden) )
			NGUITools.SetActive(character,false);
		NGUITools.SetActive(title,false);
		NGUITools.SetActive(back,false);
		isHidden=true;
	}
	
	public virtual void  showAll (){
		if(Boo.Lang.Runtime.RuntimeServices.ToBool(characterHidden))
			NGUITools.SetActive(character,true);
		NGUITools.SetActive(title,true);
		NGUITools.SetActive(back,true);
		isHidden=false;
	}
}
