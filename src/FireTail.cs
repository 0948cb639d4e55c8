using System;
using UnityEngine;
/**
 *  Class responsible for the effect of friction with fire, satisfying the player.
 *  This class is active only when the player have the fireball active.
 * */
[Serializable]
public class FireTail : MonoBehaviour {
	
	// Configurations for this object
	public int fireTime = 3;

	private ParticleEmitter fireEmmiter;
	private bool finishing = false;
	private float timming;


	// ==============================
	// 		Overrides Section
	// ==============================
	public void Awake() {
		fireEmmiter = (ParticleEmitter) transform.GetComponent(typeof(ParticleEmitter));
	}

	public void Update() {
		timming += Time.deltaTime;
		if (finishing) {

			// Make the particle emmiter fade out
			fireEmmiter.minSize -= Time.deltaTime*2;
			if (fireEmmiter.minSize <= 0.1f)
				fireEmmiter.minSize = 0.1f;
			fireEmmiter.maxSize = fireEmmiter.minSize;
		} 
		
		// Update only runs while enabled, and timming is reset only in showFire. The unlock
		// therefore needs 10 seconds of active fire since the last showFire.
		if (timming > 10) {
			// Automatically unlock the character
			if (MemoryManager.instance.isCharLocked(4))
				GUIManager.instance.StartCoroutine(GUIManager.instance.unlockChar(4));
		}
	}

	public int showFire() {
		fireEmmiter.emit = true;
		this.enabled = true;
		finishing = false;
		
		fireEmmiter.minSize = 2;
		fireEmmiter.maxSize = 3;
		
		PlayerController.instance.startFireball();
		timming = 0;
		return fireTime;
	}

	public void hideFire() {
		fireEmmiter.emit = false;
		this.enabled = false;
		
		PlayerController.instance.finishFireball();
	}

	public void calculeFinishing (float timer) {
		// Fading starts once less than 1 second remains.
		if (!finishing && timer < 1)
			finishing = true;
	}
}
