/*
 * The camera trails the player each LateUpdate. It eases x and y toward the chosen offset, holds z
 * exactly at that offset, and adds random jitter while a shake timer runs.
 */
using UnityEngine;
/// <summary>
/// Follows the player from behind and above at the distance of the chosen camera: 0 near, 1 middle, 2 far.
/// </summary>
[System.Serializable]
public class PlayerCameraFollow : MonoBehaviour
{
	[System.NonSerialized]
	public static PlayerCameraFollow instance;
	public Vector3[] distances = new Vector3[] { new Vector3(0, 3, -7), new Vector3(0, 5, -11), new Vector3(0, 8, -16) };
	public float smooth = 5;
	public float shakeAmount = 0.3f;
	private float shakeTimer = 0;
	public virtual void  Awake ()
	{
		instance = this;
	}
	public virtual void  LateUpdate ()
	{
		Transform player = PlayerController.instance.transform;
		// getGameCam indexes distances, so it must return 0, 1 or 2.
		Vector3 target = player.position + distances[Configuration.instance.getGameCam()];
		Vector3 position = transform.position;
		// With smooth 5 at 60 fps, x and y close about 5 / 60 ≈ 8% of the gap per frame.
		position.x = Mathf.Lerp(position.x, target.x, Time.deltaTime * smooth);
		position.y = Mathf.Lerp(position.y, target.y, Time.deltaTime * smooth);
		// Z is not eased, so the camera keeps the exact distance behind even at high speed.
		position.z = target.z;
		if (shakeTimer > 0)
		{
			shakeTimer -= Time.deltaTime;
			// The shake moves the camera only in x and y, by up to ±shakeAmount each frame until
			// the timer runs out.
			position += new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
		}
		transform.position = position;
		// The camera aims 5 units ahead of the player rather than at the player.
		transform.LookAt(player.position + Vector3.forward * 5);
	}
	public virtual void  shake (float time)
	{
		shakeTimer = time;
	}
}
