/*
 * Plays the game's sound effects from assigned audio sources, reached through a static instance
 * that Awake sets. Each play method hands its source to PlaySound, which plays it only while
 * Configuration.soundEnabled is true.
 */
using UnityEngine;
[System.Serializable]
public class PlayerSounds : MonoBehaviour
{
	[System.NonSerialized]
	public static PlayerSounds instance;
	public AudioSource sfxError = null;
	public AudioSource sfxLaught = null;
	public AudioSource sfxGreat = null;
	public AudioSource sfxOk = null;
	public AudioSource sfxSplat = null;
	public AudioSource sfxFalling = null;
	public virtual void  Awake ()
	{
		// Whichever PlayerSounds wakes last becomes the shared instance.
		instance = this;
	}
	public virtual void  playError ()
	{
		PlaySound(sfxError);
	}
	public virtual void  playLaught ()
	{
		PlaySound(sfxLaught);
	}
	public virtual void  playGreat ()
	{
		PlaySound(sfxGreat);
	}
	public virtual void  playOk ()
	{
		PlaySound(sfxOk);
	}
	public virtual void  playSplat ()
	{
		PlaySound(sfxSplat);
	}
	public virtual void  playFalling ()
	{
		PlaySound(sfxFalling);
	}
	private void  PlaySound (AudioSource sfx)
	{
		if (Configuration.soundEnabled)
		{
			sfx.Play();
		}
	}
}
