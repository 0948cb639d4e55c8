using System;
using UnityEngine;
/**
 *  Class responsible for the Bubble object, a bubble that encapsulate the player during a time and defend him from obstacles.
 *  This class controls the time this item is active in player's hands, and activate sounds and visual effects.
 * */
[Serializable]
public class Bubble : MonoBehaviour {

	// Configurations for this object
	public int bubbleTime = 10;
	/// <summary>
	/// field and shine must each carry a MeshRenderer; the references are cached once in Awake.
	/// </summary>
	public GameObject field;
	public GameObject shine;

	private MeshRenderer fieldRenderer;
	private MeshRenderer shineRenderer;
	private bool finishing = false;

	public AudioClip sfx;


	// ==============================
	// 		Overrides Section
	// ==============================
	public void Awake() {

		// Both objects are turned on while their renderers are looked up, then turned off so the
		// bubble starts hidden until showBubble.
		NGUITools.SetActive(field, true);
		NGUITools.SetActive(shine, true);

		// Get the renderer of the Objects
		fieldRenderer = (MeshRenderer) field.GetComponent(typeof(MeshRenderer));
		shineRenderer = (MeshRenderer) shine.GetComponent(typeof(MeshRenderer));
		
		NGUITools.SetActive(field, false);
		NGUITools.SetActive(shine, false);

	}

	public void Update() {
		if (finishing) {

			// Turn off the bubble renderer (blink it), in order to notify the player of 
			// its time ending.
			int totalTime = (int) (Time.time*Time.time);
			// The parity of (int)(t*t) flips about 2*t times a second (about 20 at t = 10 s), so
			// the blink gets faster the longer the game has run.
			if (totalTime % 2 == 0) {
				fieldRenderer.enabled = true;
				shineRenderer.enabled = true;
			} else {
				fieldRenderer.enabled = false;
				shineRenderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Returns the duration so the caller can run the countdown.
	/// </summary>
	public int showBubble() {
		this.enabled = true;
		finishing = false;
		NGUITools.SetActive(field, true);
		NGUITools.SetActive(shine, true);
		fieldRenderer.enabled = true;
		shineRenderer.enabled = true;
		NGUITools.PlaySound(sfx);
		return bubbleTime;
	}

	public void hideBubble() {
		NGUITools.SetActive(field, false);
		NGUITools.SetActive(shine, false);
		this.enabled = false;
	}

	public void finishBubble() {
		hideBubble();
		NGUITools.PlaySound(sfx);
	}

	public void calculeFinishing (float timer) {
		// Latches once less than 3 seconds remain. Only showBubble clears it again.
		if (!finishing && timer < 3)
			finishing = true;
	}
}
