/*
 * Manages the single active power-up the player can collect. Awake instantiates one object for
 * each item. collectCreate picks one at random and starts its countdown, and Update counts it down
 * during play, passing the remaining time to the active item and ending it through deactiveItem
 * when time runs out. It also reports whether color quests may run: collectCreate turns this off
 * for fire, and deactiveItem turns it back on.
 */
using UnityEngine;
[System.Serializable]
public class ItemsController : MonoBehaviour
{
	[System.NonSerialized]
	private static int NO_ITEM = -1;
	[System.NonSerialized]
	public static ItemsController instance;
	public GameObject bubblePrefab = null;
	public GameObject firePrefab = null;
	public GameObject moonPrefab = null;
	private Bubble bubble;
	private FireTail fire;
	private Moon moon;
	private int currentItem = NO_ITEM;
	private float itemTimer = 0;
	private bool colorQuestAllowed = false;
	public virtual void  Awake ()
	{
		GameObject bubbleObject = (GameObject)Object.Instantiate(bubblePrefab);
		bubble = (Bubble)bubbleObject.GetComponent(typeof(Bubble));
		GameObject fireObject = (GameObject)Object.Instantiate(firePrefab);
		fire = (FireTail)fireObject.GetComponent(typeof(FireTail));
		GameObject moonObject = (GameObject)Object.Instantiate(moonPrefab);
		moon = (Moon)moonObject.GetComponent(typeof(Moon));
		instance = this;
	}
	public virtual void  Update ()
	{
		if (currentItem != NO_ITEM && Level.instance.isPlaying())
		{
			itemTimer -= Time.deltaTime;
			switch (currentItem)
			{
				case (int)Items.bubble:
					bubble.calculeFinishing(itemTimer);
					break;
				case (int)Items.fire:
					fire.calculeFinishing(itemTimer);
					break;
				case (int)Items.moon:
					moon.calculeFinishing(itemTimer);
					break;
			}
			if (itemTimer < 0)
			{
				// The coroutine's first part runs immediately and clears currentItem, so this
				// fires once per item.
				StartCoroutine(deactiveItem(true));
			}
		}
	}
	public virtual void  restartItems ()
	{
		bubble.hideBubble();
		fire.hideFire();
		moon.hideMoon();
		StartCoroutine(deactiveItem(true));
	}
	public virtual void  collectCreate ()
	{
		if (isSomeItemEnabled())
		{
			// The old item ends without hiding the indicator, since showItem replaces it below.
			StartCoroutine(deactiveItem(false));
		}
		// Unity's integer Random.Range excludes the max, so this picks 1, 2 or 3.
		currentItem = Random.Range(1, 4);
		switch (currentItem)
		{
			case (int)Items.bubble:
				itemTimer = bubble.showBubble();
				colorQuestAllowed = true;
				break;
			case (int)Items.fire:
				itemTimer = fire.showFire();
				colorQuestAllowed = false;
				break;
			case (int)Items.moon:
				itemTimer = moon.showMoon();
				colorQuestAllowed = true;
				break;
		}
		GUIManager.instance.showItem(currentItem);
	}
	private System.Collections.IEnumerator  deactiveItem (bool hideIndicator)
	{
		switch (currentItem)
		{
			case (int)Items.bubble:
				bubble.finishBubble();
				break;
			case (int)Items.fire:
				fire.hideFire();
				break;
			case (int)Items.moon:
				moon.hideMoon();
				break;
		}
		currentItem = NO_ITEM;
		colorQuestAllowed = true;
		if (hideIndicator)
		{
			// The item state is cleared at once, and the indicator is hidden 0.01 s later.
			yield return new WaitForSeconds(0.01f);
			GUIManager.instance.finishItem();
		}
	}
	public virtual bool isSomeItemEnabled ()
	{
		return !(currentItem == NO_ITEM);
	}
	public virtual int getCurrentItem ()
	{
		return currentItem;
	}
	public virtual bool isColorQuestAllowed ()
	{
		return colorQuestAllowed;
	}
	public virtual bool isBubbleActivated ()
	{
		return currentItem == (int)Items.bubble;
	}
	public virtual void  useBubble (float timeToDissapear)
	{
		// Replaces the remaining time, so the bubble ends on the caller's schedule.
		itemTimer = timeToDissapear;
	}
	public virtual bool isFireActivated ()
	{
		return currentItem == (int)Items.fire;
	}
	public virtual void  fireOff ()
	{
		StartCoroutine(deactiveItem(true));
	}
	public virtual void  Main (){}
}
