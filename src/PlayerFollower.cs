/*
 * Each frame moves this object to the player's current z position, keeping its own x and y.
 */
using UnityEngine;

[System.Serializable]
public class PlayerFollower : MonoBehaviour {
	
	public virtual void Update(){
		Vector3 pos = transform.position;
		pos.z = PlayerController.instance.transform.position.z;
		transform.position = pos;
	}
}
