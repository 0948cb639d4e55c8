/*
 * Animates the character shown on the menus: it switches between a funny and a bored state on
 * timers, does a trick every 5 to 9 seconds or when its collider is clicked or tapped, and sets
 * the material's face texture to match. Face textures are loaded from Resources for the current
 * character on first use and kept in static fields, which changeCharacter and OnDestroy clear so
 * that the next load finds the right character. The static instance points at the last object to
 * run Awake.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MCharAnimationController : MonoBehaviour
{
	
	//Static instance
	[System.NonSerialized]
	public static MCharAnimationController instance;
	
	/// <summary>
	/// Seconds the bored state lasts, counted once idle is playing, before the character turns
	/// funny again; funnytime is the matching wait in the funny state.
	/// </summary>
	public int boringTime=10;	//Time for change animationo
	public int funnytime=20;	//Time for change animation when character is funny
	
	public Collider charCollider;
	
	//Animations
	private readonly string ANIM_FUNNY="funny"; 
	private readonly string ANIM_IDLE="idle"; 
	private readonly string ANIM_BACKFLIP="backflip"; 
	private readonly string ANIM_ONEFOOT="onefoot"; 
	private readonly string ANIM_BORED="boring"; 
	private readonly string ANIM_HELLO="hello"; 
	
	//Variables
	private float stateTimmer=0;	//Timmer for change animation
	private bool isFunny =false;	//Current state of character
	
	
	//Objects
	private SkinnedMeshRenderer charRenderer;
	
	[System.NonSerialized]
	public static Texture txt_body;
	[System.NonSerialized]
	public static Texture txt_Funny;
	[System.NonSerialized]
	public static Texture txt_Bored;
	[System.NonSerialized]
	public static Texture txt_Crazy;

	private string face_funny="face_funny";
	private string face_crazy="face_crazy";
	private string face_bored="face_bored";

	
	//Trick related
	private float trickTimer=0;
	private int timeForTrick;
	
	private float restoreFaceTimer=0;
	private bool restoreFace=false;
	
	public virtual void  Awake (){
		instance=this;
		GameObject root=GameObject.Find("jnt_root01");
		if(root!=null)
			charRenderer=(SkinnedMeshRenderer)root.GetComponent(typeof(SkinnedMeshRenderer));
		// The material comes from the current character's folder; for character 2 this is
		// res/monsters/char_2/material.
		charRenderer.material=Resources.Load("res/monsters/char_"+Configuration.currChar+"/material") as Material;
	}
	
	
	public virtual void OnDestroy(){
		// Clearing the shared textures keeps the next instance from reusing faces loaded for this
		// character.
		txt_Funny=null;txt_Crazy=null;txt_Bored=null;txt_body=null;
	}
	
	// Use this for initialization
	public virtual void  Start (){
		setFunny();
		restoreFace=false;
	}
	 
	// Update is called once per frame
	public virtual void  Update (){
		stateTimmer+=Time.deltaTime;
		
		//Character is Funny setted, waiting for boringtime
		if(isFunny){
			// Each state also waits for its base clip to be playing, so a trick or greeting still
			// running pushes the switch past the timer.
			if(stateTimmer > funnytime && animation.IsPlaying(ANIM_FUNNY) ){
				StartCoroutine( setBored() );
			}
		}else{ //Character is bored setted, waiting for funnytime
			if(stateTimmer > boringTime && animation.IsPlaying(ANIM_IDLE) ){
				 setFunny();
			}
		}
		
		
		//Random trick of character
		trickTimer+=Time.deltaTime;
		// The threshold is redrawn at every state change and trick, each of which also zeroes
		// trickTimer.
		if(trickTimer > timeForTrick )
			doTrick();

		//Restoring face timer
		if(restoreFace){
			restoreFaceTimer+=Time.deltaTime;
			// Two seconds after a trick, the face goes back to the one for the current state.
			if(restoreFaceTimer > 2){
				restoreFace=false;
				if(isFunny)
					charRenderer.material.mainTexture=txt_Funny;
				else 
					charRenderer.material.mainTexture=txt_Bored;
			}
		}

		// Input is only taken while a base clip plays, so a tap during a trick does not restart
		// it.
		if( animation.IsPlaying(ANIM_FUNNY) || animation.IsPlaying(ANIM_IDLE) )
		{
			Ray ray=new Ray();
			RaycastHit hit=new RaycastHit();
			if( Input.GetButtonDown("Fire1") ){
				ray=Camera.main.ScreenPointToRay( Input.mousePosition );
				// Only this collider is tested, up to 100 units; a touch is checked only on frames
				// with no Fire1 press.
				if( charCollider.Raycast(ray, out hit, 100) )
					doTrick();
				
			}else if( Input.touchCount > 0 ){
				ray=Camera.main.ScreenPointToRay( Input.GetTouch(0).position );	
				if( charCollider.Raycast(ray, out hit, 100) )
					doTrick();
			}
		}
	}
	
	/// <summary>
	/// The cached faces are cleared before reloading so that setFunny loads the new character's
	/// funny face; the greeting then replaces the funny clip, with idle queued after it.
	/// </summary>
	public virtual void changeCharacter()
	{
		txt_Funny=null;
		txt_Bored=null;
		txt_Crazy=null;
		txt_body=null;
		charRenderer.material=Resources.Load("res/monsters/char_"+Configuration.currChar+"/material") as Material;
		setFunny();
		animation.CrossFade(ANIM_HELLO,0.1f);
		animation.CrossFadeQueued(ANIM_IDLE,0.1f);
	}
	
	private void setFunny(){
		
		// Loaded only when null, so the texture stays cached across state changes until it is
		// cleared.
		if(txt_Funny==null)
		     txt_Funny=Resources.Load("res/monsters/char_"+Configuration.currChar+"/"+face_funny) as Texture;
			
			stateTimmer=0;
			isFunny=true;
			
			trickTimer=0;
			// Random.Range with ints leaves out the upper bound, so the next trick comes after 5
			// to 9 seconds.
			timeForTrick=UnityEngine.Random.Range(5,10);

			animation.CrossFade(ANIM_FUNNY,0.1f);
			charRenderer.material.mainTexture=txt_Funny;
	}
	
	/// <summary>
	/// Plays the bored clip forward for one second, then back from its end, and queues idle; Update
	/// waits for idle to play before the bored timer can end.
	/// </summary>
	private IEnumerator setBored(){
		
		if(txt_Bored==null)
		     txt_Bored=Resources.Load("res/monsters/char_"+Configuration.currChar+"/"+face_bored) as Texture;
		
		
			stateTimmer=0;
			isFunny=false;
			
			trickTimer=0;
			timeForTrick=UnityEngine.Random.Range(5,10);	
			
			// Speed and time are reset because the last run left the clip reversed at its end.
			animation[ANIM_BORED].speed=1;
			animation[ANIM_BORED].time=0;
			
			animation.CrossFade(ANIM_BORED,0.1f);
			charRenderer.material.mainTexture=txt_Bored;
		
		yield return new WaitForSeconds(1f);
		animation[ANIM_BORED].speed=-1;
		animation[ANIM_BORED].time=animation[ANIM_BORED].length;
		animation.Play(ANIM_BORED);
		animation.CrossFadeQueued(ANIM_IDLE,0.1f);
	}
	
	private void doTrick(){
		
		if(txt_Crazy==null) txt_Crazy=Resources.Load("res/monsters/char_"+Configuration.currChar+"/"+face_crazy) as Texture;
		
		trickTimer=0;
		timeForTrick=UnityEngine.Random.Range(5,10);
		restoreFaceTimer=0;
		restoreFace=true;
		
		if(isFunny){
			// The integer range is 0 to 9, so 6 to 9 gives a backflip (4 in 10) and 0 to 5 the
			// one-foot trick.
			if(UnityEngine.Random.Range(0,10)>5){
				animation.CrossFade(ANIM_BACKFLIP,0.1f);
				animation.CrossFadeQueued(ANIM_FUNNY,0.1f);
			}
			else{
				animation.CrossFade(ANIM_ONEFOOT,0.1f);
				animation.CrossFadeQueued(ANIM_FUNNY,0.1f);
			}
			charRenderer.material.mainTexture=txt_Crazy;
		}
		else{
			// In the bored state a trick is a greeting with the funny face, which the restore
			// timer later sets back to the bored face.
			animation.CrossFade(ANIM_HELLO,0.1f);
			animation.CrossFadeQueued(ANIM_IDLE,0.1f);
			charRenderer.material.mainTexture=txt_Funny;
		}	
	}
}
