using UnityEngine;
[System.Serializable]
public class DeathZone : MonoBehaviour
{
	public virtual void  OnTriggerEnter (Collider col)
	{
		// A fall selects the gp_bye message if a quest is running.
		if (col.CompareTag("Player"))
		{
			LevelController.instance.setStateDying((int)DeathCause.falling);
		}
	}
	public virtual void  Main (){}
}
