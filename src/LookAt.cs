using System;
using UnityEngine;
/**
 *  Class responsible for rotate an object towards another object.
 * */
[Serializable]
public class LookAt : MonoBehaviour {

	public Transform	  @object;	 // The target object
	
	public void LateUpdate () {
		if (@object == null) {
			// With no target, the object faces the main camera.
			transform.LookAt (UnityEngine.Camera.mainCamera.transform);
			
		} else {
			float distance = Vector3.Distance(@object.transform.position, transform.position);
			// It only turns when the target is more than 2 units away.
			if (distance > 2)
				transform.LookAt (@object.transform);
		}
	}
	
	public void OnBecameVisible () {
		this.enabled = true;
	}
	
	/// <summary>
	/// LateUpdate stops while no camera sees the renderer.
	/// </summary>
	public void OnBecameInvisible () {
		this.enabled = false;
	}
}
