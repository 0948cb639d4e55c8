using System;
using UnityEngine;
using System.Collections;
/**
 *  Class responsible for the Create object, an energetic collectible that fills the bar on the left side of the gui.
 *  This class handles the creasts spawn / respawn, particles and collect action.
 * */
[Serializable]
public class Create : MonoBehaviour {

	// Configurations for this object
	private float respawnTimer;
	private bool createOnScreen = false;
	public int minTimeToRespawn = 5;
	public int maxTimeToRespawn = 10;
	public int respawnDistanceAway = 300;
	
	// Local objects
	private MeshRenderer createRenderer;
	private Light createGlow;
	private ParticleEmitter emmiter;
	[NonSerialized]
	private static Texture boxTexture;
	
	// Outside Objects
	public AudioSource sfxTouch;


	// ==============================
	// 		Overrides Section
	// ==============================
	public void Awake () {
		// Child objects named "box", "glow" and "particles" must exist under this transform.
		createRenderer = (MeshRenderer) transform.Find("box").GetComponent(typeof(MeshRenderer));
		createGlow = (Light) transform.Find("glow").GetComponent(typeof(Light));
		emmiter = (ParticleEmitter) transform.Find("particles").GetComponent(typeof(ParticleEmitter));
		
		// Again, locate the pack for far away
		Vector3 position = transform.position;
		position.z = -200;
		transform.position = position;
		
		// Change the box texture
		if (boxTexture == null)
			boxTexture = Resources.Load("common/box_green") as Texture;
		createRenderer.material.mainTexture = boxTexture;
		
	}
	
	public void OnDestroy() {
		boxTexture = null;
	}
	
	// Starting the create
	public void Start () {
		StartCoroutine(hideCreate());
	}
	
	// This allow this object to restart, cleaning all variables for a new game
	public void restart () {
		StartCoroutine(hideCreate());
	}
	
	public void Update () {
		if (ObstaclesController.canUpdate) {
			// if its on screen, check if the create is hided
			if (createOnScreen) {
				// A crate is hidden once it is more than 10 units behind the level distance.
				if (transform.position.z < (Level.instance.getDistance() - 10)) {
					StartCoroutine(hideCreate());
				}
			
			} else {
				// Control the respawn timer
				respawnTimer -= Time.deltaTime;
				// The timer keeps running below zero while respawning is blocked. The crate then
				// appears on the first frame that canRespawn allows.
				if (respawnTimer < 0 && ObstaclesController.canRespawn) {
					showCreate();
				}
			}
		}
		
	}
	
	public IEnumerator hideCreate () {
		((BoxCollider) GetComponent(typeof(BoxCollider))).enabled = false;
		emmiter.emit = false;
		createRenderer.renderer.enabled = false;
		createGlow.enabled = false;

		// With int arguments the upper bound is exclusive, so the defaults give whole seconds from
		// 5 to 9.
		respawnTimer = UnityEngine.Random.Range(minTimeToRespawn, maxTimeToRespawn);
		createOnScreen = false;
		// The move far away waits minEnergy seconds, so particles emitted at the pickup spot can
		// play out first.
		yield return new WaitForSeconds(emmiter.minEnergy);
		// Locate the pack far away before object respawn
		transform.position = new Vector3(-4000, -4000, -4000);
	}

	public void showCreate () {
		
		((BoxCollider) GetComponent(typeof(BoxCollider))).enabled = true;
		emmiter.emit = false;
		createRenderer.renderer.enabled = true;
		createGlow.enabled = true;

		// Setting the Z position to show the create far away
		Vector3 position = transform.position;
		// The crate is placed ahead of the player. For example, a distance of 1000 gives z = 1300.
		position.z = Level.instance.getDistance() + respawnDistanceAway;
		transform.position = position;
		
		// Randomly getting the X position inside the play area
		position = transform.position;
		// x stays within ±anchorOfLevel/2.2. For example, an anchor of 22 gives -10 to 10.
		position.x = UnityEngine.Random.Range(-PlatformsController.anchorOfLevel/2.2f, PlatformsController.anchorOfLevel/2.2f);
		transform.position = position;
		
		// Randomly getting the Y position
		position = transform.position;
		position.y = UnityEngine.Random.Range(3, 3.5f);
		transform.position = position;
		
		createOnScreen = true;
		
	}

	public bool isCreateOnScreen () {
		return createOnScreen;
	}
			
		
	/// <summary>
	/// Unity runs a trigger callback that returns IEnumerator as a coroutine, which allows the wait
	/// below.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider col) {
		if (col.CompareTag("Player")) {
			// Add the collectible in the bottom left bar
			ItemsController.instance.collectCreate();
			
			// Since player collect the item, remove it from the game
			StartCoroutine(hideCreate());
			
			// PLay a sound
			if (Configuration.soundEnabled)
				sfxTouch.Play();
			
			// Show the particle
			emmiter.emit = true;
			// The collect burst lasts half of minEnergy.
			yield return new WaitForSeconds(emmiter.minEnergy/2);
			emmiter.emit = false;
			
		} 
	}


}
