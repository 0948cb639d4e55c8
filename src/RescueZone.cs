/*
 * When the player enters this trigger it plays the air animation, then either makes the player
 * jump out and uses the bubble at 0.8 if a bubble is active, or plays the falling sound.
 */
using UnityEngine;

[System.Serializable]
public class RescueZone : MonoBehaviour{
	public int deactivationTime=1;
	
	public virtual void  OnTriggerEnter (Collider col){

		if(col.CompareTag( "Player" ))
		{
			PlayerAnimations.instance.playAir();
			// The jump and the bubble use happen together, so a save always spends the bubble.
			if(ItemsController.instance.isBubbleActivated())
			{
				((PlayerController)GameObject.Find("MainPlayer").GetComponent(typeof(PlayerController))).jumpFromSave( true );
				ItemsController.instance.useBubble( 0.8f );
			}else{
				PlayerSounds.instance.playFalling();
			}
		}
	}
}
