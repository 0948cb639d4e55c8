/*
 * A bomb cycles between hidden and shown. hide turns off the mesh and collider, parks the bomb at
 * -3000 on every axis, and draws a new wait. While ObstaclesController allows updates, Update
 * counts that wait down and calls show once respawning is allowed. show places the bomb
 * bombRespawnDistanceAway ahead of the level distance. A shown bomb hides again once it falls 10
 * units behind that distance.
 */
using UnityEngine;
/// <summary>
/// The hard-difficulty bomb: it waits a random time, appears ahead in the play area, hides once left behind,
/// and a touch by the player explodes it (DeathCause.explode) unless a bubble is on.
/// </summary>
[System.Serializable]
public class Bomb : MonoBehaviour
{
	public int bombMinTimeToRespawn = 5;
	public int bombMaxTimeToRespawn = 10;
	public int bombRespawnDistanceAway = 300;
	private float bombRespawnTimer;
	private bool bombOnScreen = false;
	private MeshRenderer bombRenderer;
	public virtual void  Awake ()
	{
		bombRenderer = (MeshRenderer)transform.Find("BombMesh").GetComponent(typeof(MeshRenderer));
	}
	public virtual void  Start ()
	{
		// Hiding on Start makes a fresh bomb wait a random time before its first appearance.
		hide();
	}
	public virtual void  Update ()
	{
		if (ObstaclesController.canUpdate)
		{
			if (bombOnScreen)
			{
				if (transform.position.z < Level.instance.getDistance() - 10)
				{
					hide();
				}
			}
			else
			{
				// The timer keeps running below zero until respawning is allowed, so the bomb
				// appears on the first frame it may.
				bombRespawnTimer -= Time.deltaTime;
				if (bombRespawnTimer < 0 && ObstaclesController.canRespawn)
				{
					show();
				}
			}
		}
	}
	public virtual void  hide ()
	{
		bombRenderer.enabled = false;
		((BoxCollider)GetComponent(typeof(BoxCollider))).enabled = false;
		// Random.Range with two ints excludes the maximum, so the defaults give a wait of 5 to 9
		// whole seconds.
		bombRespawnTimer = Random.Range(bombMinTimeToRespawn, bombMaxTimeToRespawn);
		bombOnScreen = false;
		transform.position = new Vector3(-3000, -3000, -3000);
	}
	public virtual void  show ()
	{
		bombRenderer.enabled = true;
		((BoxCollider)GetComponent(typeof(BoxCollider))).enabled = true;
		// The bomb lands across the track within ±anchorOfLevel / 2.2; for example, an anchor of
		// 22 gives x between -10 and 10.
		float x = Random.Range(-PlatformsController.anchorOfLevel / 2.2f, PlatformsController.anchorOfLevel / 2.2f);
		// The float overload is used here, so the height is anywhere from 1 to 3.5.
		transform.position = new Vector3(x, Random.Range(1, 3.5f), Level.instance.getDistance() + bombRespawnDistanceAway);
		bombOnScreen = true;
	}
	public virtual void  OnTriggerEnter (Collider col)
	{
		if (col.CompareTag("Player"))
		{
			// With a bubble on, the touch calls useBubble(0.1f) instead of killing the player. In
			// either case the bomb then hides.
			if (ItemsController.instance.isBubbleActivated())
			{
				ItemsController.instance.useBubble(0.1f);
			}
			else
			{
				LevelController.instance.setStateDying((int)DeathCause.explode);
				PlayerSounds.instance.playSplat();
			}
			hide();
		}
	}
}
