using System;
using UnityEngine;
/**
 *  Class that rotates an object in Z axis, applying an angle to it
 * */
[Serializable]
public class ZRotator : MonoBehaviour {

	public void Update () {
		// Primeiro criar a rotacao para que a particula olhe para "cima", para depois aplicar o z dependente do tempo
		transform.rotation = Quaternion.Euler(90, 0, 0);
		transform.rotation = transform.rotation * Quaternion.Euler(0, 45 * Time.time, 0);
	
	}
	
	public void OnBecameVisible () {
		this.enabled = true;
	}
	
	public void OnBecameInvisible () {
		// Spinning pauses while the object is off screen.
		this.enabled = false;
	}
}
