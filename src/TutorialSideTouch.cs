/*
 * Tells the tutorial manager each time any collider enters this object's trigger.
 */
using UnityEngine;

[System.Serializable]
public class TutorialSideTouch : MonoBehaviour {
	
	public virtual void OnTriggerEnter(Collider other){
		TutorialManager.instance.tutorialSideTouch();
	}
}
