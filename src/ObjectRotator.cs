using System;
using UnityEngine;
/**
 *  Class that make an object rotates in any direction with a spin.
 * */
[Serializable]
public class ObjectRotator : MonoBehaviour {
	
	public bool	onX;
	public bool	onY;
	public bool	onZ;
	
	public float speed;
	
	public void Update () {
		// speed is in degrees per second and applies equally to every enabled axis.
		transform.Rotate (onX ? speed * Time.deltaTime : 0,
						  onY ? speed * Time.deltaTime : 0,
						  onZ ? speed * Time.deltaTime : 0);
	}
	
	public void OnBecameVisible () {
		this.enabled = true;
	}
	
	/// <summary>
	/// Rotation pauses while no camera sees the renderer.
	/// </summary>
	public void OnBecameInvisible () {
		this.enabled = false;
	}
}
