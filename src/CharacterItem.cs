/*
 * Character entry on the selection screen: after each enable it waits until its Button child
 * exists, then shows or hides the lock from the unlock bit for charId, and on selection either
 * passes this character's stats and a change request to the selection screen or asks it for the
 * locked message.
 */
using UnityEngine;

[System.Serializable]
public class CharacterItem : MonoBehaviour {
	
	public int charId;
	private bool unlocked=true;
	private bool check;
	
	public void OnEnable()
	{
		check=true;
	}
	
	public void Update()
	{
		if(check) checkEnabled();
	}
	
	private void checkEnabled()
	{
		Transform but=transform.Find("Button");
		if(but != null)
		{
			// Clearing the flag stops the lookup after the first frame that finds the child, until
			// the next enable.
			check=false;
			unlocked=false;
			// charId picks one bit of the mask; charId 3 tests the bit worth 8.
			if((MemoryManager.UNLOCKED_CHARS & (1 << charId) ) > 0){
				unlocked=true;
				((UISprite)but.Find("face").GetComponent(typeof(UISprite))).color=ColorManager.getColor(0);
			}
			( (UISprite) transform.Find("lock").GetComponent(typeof(UISprite)) ).enabled=!unlocked;
		}
	}
	
	public void OnSelection()
	{
		if(unlocked){
			PlayerStats ps=(PlayerStats)transform.GetComponent(typeof(PlayerStats));
			MUICharSelection.instance.setStats(true, ps.speed, ps.acceleration, ps.handling);
			MUICharSelection.instance.StartCoroutine( MUICharSelection.instance.changeCharacter(charId) );
			
		}
		else
			MUICharSelection.instance.showLockedMessage( charId );
	}
}
