/*
 * Creates the level's obstacles on Awake, the create object always and a meteor and a bomb only at
 * difficulty 2, and hides whichever exist when restartObstacles is called. Each frame it sets two
 * static flags from the level state for other code to read: canUpdate while playing or finished,
 * canRespawn only while playing.
 */
using UnityEngine;

[System.Serializable]
public class ObstaclesController : MonoBehaviour{
	public GameObject meteorPrefab;
	public GameObject createPrefab;
	public GameObject bombPrefab;
	
	private GameObject meteor;
	private GameObject create;
	private GameObject bomb;
	
	[System.NonSerialized]
	public static bool canUpdate=false;	//Can update
	[System.NonSerialized]
	public static bool canRespawn=false;	//Can respawn
	[System.NonSerialized]
	public static ObstaclesController instance;

	// Use this for initialization
	public virtual void  Awake (){
		if(Configuration.instance.getLevelDiff() == 2)
			meteor = ((GameObject)Object.Instantiate(meteorPrefab));
		create = ((GameObject)Object.Instantiate(createPrefab));
		if(Configuration.instance.getLevelDiff() == 2)
			bomb = ((GameObject)Object.Instantiate(bombPrefab));
		// The static instance is set only after the obstacles exist, so code reaching it can use
		// restartObstacles.
		instance=this;
	}
	
	public virtual void  restartObstacles (){
		//Hide meteor if is setted
		if(meteor != null){
			((Meteoro)meteor.GetComponent(typeof(Meteoro))).hideMeteor();
		}
		// The create object hides itself in a coroutine started on its own component, so hiding
		// may end on a later frame.
		if(create != null){
			((Create)create.GetComponent(typeof(Create))).StartCoroutine(((Create)create.GetComponent(typeof(Create))).hideCreate());
		}
		if(bomb!=null){
			((Bomb)bomb.GetComponentInChildren(typeof(Bomb))).hide();
		}
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		canUpdate = Level.instance.isPlaying() || Level.instance.isFinished();
		canRespawn = Level.instance.isPlaying( );
	}
}
