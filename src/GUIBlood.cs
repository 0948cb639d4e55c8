/*
 * Shows a timed overlay of blood sprites tinted with the selected character's color. reset must
 * run first to look up the sprites. The showBlood coroutine then reveals them in steps, and Update
 * hides the pane once bloodTime seconds have passed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIBlood : MonoBehaviour {
	
	public 	GameObject 	bloodPaneObj;
	public 	int			bloodTime = 3;
			bool		showingBlood;
			UISprite[]	bloods;
			public int	numberOfBloods = 9;
			float		bloodTimeTimer ;
	
	
	public virtual void reset() {
		NGUITools.SetActive(bloodPaneObj, true);
		
		bloods = new UISprite[numberOfBloods];
		for(int i = 0; i < numberOfBloods; i++ ){
			// Expects children named blood_0 up to blood_(numberOfBloods-1) under the pane; each
			// starts hidden.
			bloods[i] = (UISprite) ((Transform) bloodPaneObj.GetComponent( typeof (Transform) )).Find("blood_" + i).GetComponent( typeof (UISprite));
			bloods[i].enabled = false;
			bloods[i].color = ColorManager.getCharColor( Configuration.currChar ) ;
		}
		
		showingBlood = false;
		
		NGUITools.SetActive(bloodPaneObj, false);
	}
	
	public virtual void Update(){
		if(showingBlood){
			bloodTimeTimer -= Time.deltaTime;
			if(!(bloodTimeTimer >= 0)){
				showingBlood = false;
				
				
				for(int i =0; i < numberOfBloods;i++){
					bloods[i].enabled = false;
				}
				
				NGUITools.SetActive(bloodPaneObj, false);
			}
		}
	}
	
	/// <summary>
	/// Pauses 0.1 s after each even index, so 9 sprites appear over about 0.5 s (waits after 0, 2,
	/// 4, 6 and 8) before the hide countdown starts.
	/// </summary>
	public virtual IEnumerator showBlood(){
		NGUITools.SetActive(bloodPaneObj, true);
		for( int i =0; i < numberOfBloods;i++){
			bloods[i].enabled = true;
			if( i% 2==0){
				yield return new WaitForSeconds(0.1f);
			}
		}
		
		showingBlood = true;
		bloodTimeTimer = bloodTime;
	}
	
	public virtual void Main (){
	}
}
