using System;
using UnityEngine;
/**
 *  Class responsible for Meteoros (rocks falling to the ground).
 *  Meteoros is an obstacle, when the player faces it the round is ended.
 *  Rocks spawn and respawn randomly in game, with a particle effect and sound.
 * */
[Serializable]
public class Meteoro : MonoBehaviour {
	// Configurações do meteoro
	private float meteorRespawnTimer;
	private bool meteorFlying = false;
	public int meteorMinTimeToRespawn = 5;
	public int meteorMaxTimeToRespawn = 10;
	public int meteorRespawnDistanceAway = 300;
	public int meteorSpeed = 20;
	
	// Objetos locais
	private MeshRenderer meteorRenderer;
	private ParticleRenderer particlesRenderer;
	private ParticleEmitter particlesEmitter;
	private Quaternion meteorRotation = new Quaternion();


	// ==============================
	// 		Overrides Section
	// ==============================
	public void Awake () {
		meteorRenderer = (MeshRenderer) transform.Find("MeteorMesh").GetComponent(typeof(MeshRenderer));
		particlesRenderer = (ParticleRenderer) transform.Find("MeteorParticles").GetComponent(typeof(ParticleRenderer));
		particlesEmitter = (ParticleEmitter) transform.Find("MeteorParticles").GetComponent(typeof(ParticleEmitter));
		
		// Isso faz o meteoro "aparecer" bem longe, fora da tela, assim ninguem percebe
		Vector3 position = transform.position;
		// The meteor starts off screen at z = -100 before Start hides it.
		position.z = -100;
		transform.position = position;
		
	}
	
	// Related to the ObstaclesController, used to show meteoros on start
	public void Start () {
		// It is hidden first, so each meteor waits a random respawn time before its first fall.
		hideMeteor();
	}
	
	public void Update () {
		if (ObstaclesController.canUpdate) {
			// Controlar quando o meteoro está caindo
			if (isMeteorFlying()) {
				Vector3 position = transform.position;
				// The meteor moves toward the player along -z at meteorSpeed units per second,
				// about 0.33 per frame at 60 fps with the default 20.
				position.z = transform.position.z - meteorSpeed * Time.deltaTime;
				transform.position = position;
				// Girar meteoros proporcionalmente a sua velocidade
				meteorRotation = Quaternion.Euler(-Time.time*100, 0, 0);
				meteorRenderer.transform.rotation = meteorRotation;
				
				// Some com o meteoro depois de um tempo
				if (transform.position.z < (Level.instance.getDistance() - 80)) {
					hideMeteor();
				}
			// Controlar o tempo para o retorno do meteoro
			} else {
				meteorRespawnTimer -= Time.deltaTime;
				// Same rule as the crates: the timer keeps running below zero until respawning is
				// allowed.
				if (meteorRespawnTimer < 0 && ObstaclesController.canRespawn) {
					showMeteor();
				}
			}
		}
		
	}
	
	// Esconde o meteoro
	public void hideMeteor () {
		particlesEmitter.emit = false;
		meteorRenderer.renderer.enabled = false;
		particlesRenderer.renderer.enabled = false;
		
		// With int arguments the upper bound is exclusive, so the defaults give 5 to 9 seconds.
		meteorRespawnTimer = UnityEngine.Random.Range(meteorMinTimeToRespawn, meteorMaxTimeToRespawn);
		meteorFlying = false;
		// Isso faz o meteoro "desaparecer" pois fica bem longe mesmo
		transform.position = new Vector3(-5000, -5000, -5000); 
		GetComponent<AudioSource>().Stop();
	}
	
	// Exibe e faz o meteoro cair no chão :)
	public void showMeteor () {
		particlesEmitter.emit = true;
		meteorRenderer.renderer.enabled = true;
		particlesRenderer.renderer.enabled = true;
		
		// Setting the Z position to show the meteoro far away
		Vector3 position = transform.position;
		position.z = Level.instance.getDistance() + meteorRespawnDistanceAway;
		transform.position = position;
		
		// Randomly getting the X position inside the play area
		position = transform.position;
		position.x = UnityEngine.Random.Range(-PlatformsController.anchorOfLevel/2.2f, PlatformsController.anchorOfLevel/2.2f);
		transform.position = position;
		
		// Randomly getting the Y position
		position = transform.position;
		position.y = UnityEngine.Random.Range(3, 3.5f);
		transform.position = position;
		
		meteorFlying = true;
		
		GetComponent<AudioSource>().Play();
	}

	public bool isMeteorFlying () {
		return meteorFlying;
	}

	
	public void OnTriggerEnter (Collider col) {
		// Primeiro verificar se é um player a colidir no meteoro
		
		if (col.CompareTag("Player")) {
			
			// Put in mind that if the player has the bubble, the rock is notend
			if (ItemsController.instance.isBubbleActivated()) {
				// With the bubble active the player survives and the run continues.
				ItemsController.instance.useBubble(0.1f);
			
			} else {
				// If the player has fire, destroy it and unlock the automatic character (if its locked)
				if (ItemsController.instance.isFireActivated()) {
					// Fire does not save the player. It is turned off, character 6 may unlock, and
					// dying still follows.
					ItemsController.instance.fireOff();
					if (MemoryManager.instance.isCharLocked(6)) 
						GUIManager.instance.StartCoroutine(GUIManager.instance.unlockChar(6));
				}
			
				LevelController.instance.setStateDying((int)DeathCause.explode);
				PlayerSounds.instance.playSplat();
			}
			
		}
	}

}
