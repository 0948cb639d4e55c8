using UnityEngine;
[System.Serializable]
public class DeathZone : MonoBehaviour
{
	public virtual void  OnTriggerEnter (Collider col)
	{
		// Cause 0 selects the gp_bye message if a quest is running.
		if (col.CompareTag("Player"))
		{
			LevelController.instance.setStateDying(0);
		}
	}
	public virtual void  Main (){}
}
