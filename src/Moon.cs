using System;
using UnityEngine;
/**
 *  Class responsible for the Moon effect, changing the player gravity during a while.
 * */
[Serializable]
public class Moon : MonoBehaviour {

	// Configurations for this object
	public int moonTime = 3;
	private bool finishing = false;


	// ==============================
	// 		Overrides Section
	// ==============================
	public void Awake() {

	}

	public void Update() {
		
	}

	public int showMoon() {
		this.enabled = true;
		finishing = false;
		// Gravity and lunar audio start together. hideMoon reverses both.
		PlayerController.instance.startMoonGravity();
		AudioLevel.instance.SetLunar();
		
		return moonTime;
	}

	public void hideMoon() {
		this.enabled = false;
		
		PlayerController.instance.finishMoonGravity();
		AudioLevel.instance.FinishLunar();
	}

	public void calculeFinishing (float timer) {
		// stopRotation runs once, when less than 1 second remains. Only showMoon resets finishing.
		if (!finishing && timer < 1) {
			finishing = true;
			PlayerController.instance.stopRotation();
		}
	}

}
