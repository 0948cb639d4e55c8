/*
 * Toggles the global sound setting from a button, shows whichever of two icons matches it and
 * sends SoundOn or SoundOff to parent objects; presses within 0.2 seconds of the last accepted one
 * are ignored.
 */
using UnityEngine;

[System.Serializable]
public class ButtSoundEnabled : MonoBehaviour{
	public GameObject iconSound;
	public GameObject iconNoSound;
	public double lastTimePressed=0;

	/// <summary>
	/// Reads only the current setting, so it can be called at any time to bring the icons back in
	/// line.
	/// </summary>
	public virtual void  toogleIcon (){
		if(Configuration.soundEnabled){
			NGUITools.SetActive(iconSound,true);
			NGUITools.SetActive(iconNoSound,false);
		}
		else{
			NGUITools.SetActive(iconSound,false);
			NGUITools.SetActive(iconNoSound,true);
		}
	}
	
	public virtual void  toggleSound (){
		if( Time.time - lastTimePressed >= 0.2f ){
			Configuration.instance.toogleSound();
			toogleIcon();
			if(Configuration.soundEnabled)
				SendMessageUpwards("SoundOn");
			else
				SendMessageUpwards("SoundOff");
			
			lastTimePressed=Time.time;
		}
	}
}
