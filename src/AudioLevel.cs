/*
 * Plays the level's sound effects and keeps a looping wind sound and a quest timer clip in step
 * with gameplay. Around each color quest the level calls playShowTimer, then playTimmer, and then
 * stopTimmer or playTimeOut. While the timer runs, Update tracks the clip's position itself so it
 * can resume the clip after a pause or fireball and skip it ahead for wrong answers queued by
 * playWrong. Effects play only when sound is enabled.
 */
using UnityEngine;
[System.Serializable]
public class AudioLevel : MonoBehaviour
{
	private CharacterController playerCharacter;
	public AudioSource sfxCoincidence = null;
	public AudioSource sfxWrong = null;
	public AudioSource sfxWind = null;
	public AudioSource sfxPreTimer = null;
	public AudioSource sfxTimming = null;
	public AudioSource sfxTimeOut = null;
	public AudioSource sfxCounterNormal = null;
	public AudioSource sfxCounterRecord = null;
	public AudioSource sfxNewRecord = null;
	public AudioSource sfxGameOver = null;
	[System.NonSerialized]
	private const int maxPos = 0x5a;
	[System.NonSerialized]
	public static AudioLevel instance;
	private float timerFixedPitch = 0;
	private bool onTimer = false;
	private float compassTimer = 0;
	/// <summary>
	/// Wrong-answer jumps queued by playWrong are held here and applied together at the next
	/// compass boundary.
	/// </summary>
	private int numberOfCompassesToJump = 0;
	/// <summary>
	/// Seconds of timer clip elapsed, including applied jumps, used to reseek the clip after a
	/// pause.
	/// </summary>
	private float timerTime = 0;
	private bool onPause = false;
	private bool lunar = false;
	[System.NonSerialized]
	public static float COMPASS_TIME = 1.8f;
	[System.NonSerialized]
	public static float FINAL_COUNTER_TIME = 1.2f;
	public virtual void  Awake ()
	{
		playerCharacter = (CharacterController)GameObject.Find("MainPlayer").GetComponent(typeof(CharacterController));
		instance = this;
		playWind();
	}
	public virtual void  reset ()
	{
		sfxWind.volume = 0.8f;
		onTimer = false;
		onPause = false;
		lunar = false;
	}
	public virtual void  Update ()
	{
		if (onTimer)
		{
			// The clip is stopped once on entering a pause or fireball, and onPause keeps it from
			// being stopped again every frame.
			if (Level.instance.isPaused() || PlayerController.instance.isFireball())
			{
				if (!(onPause))
				{
					onPause = true;
					if (onTimer)
					{
						sfxTimming.Stop();
					}
				}
			}
			else
			{
				if (onPause)
				{
					onPause = false;
					// Resuming seeks back to the tracked position, since the clip was stopped
					// rather than paused.
					sfxTimming.time = timerTime;
					PlaySound(sfxTimming);
				}
				else
				{
					timerTime += Time.deltaTime;
					compassTimer += Time.deltaTime;
					// Every COMPASS_TIME seconds the queued jumps are applied, so two queued jumps
					// move the clip 3.6 s ahead.
					if (!(compassTimer < COMPASS_TIME))
					{
						timerTime += COMPASS_TIME * numberOfCompassesToJump;
						sfxTimming.time = timerTime;
						compassTimer = 0;
						numberOfCompassesToJump = 0;
					}
				}
			}
		}
		// In lunar mode the wind pitch eases toward 0.7, otherwise back toward 1, closing about
		// deltaTime of the gap each frame.
		if (lunar && !(sfxWind.pitch <= 0.7f))
		{
			sfxWind.pitch = Mathf.Lerp(sfxWind.pitch, 0.7f, Time.deltaTime);
		}
		else
		{
			if (!(sfxWind.pitch >= 1))
			{
				sfxWind.pitch = Mathf.Lerp(sfxWind.pitch, 1, Time.deltaTime);
			}
		}
		// A boost above the 0.8 baseline fades at 0.01 per second, so one 0.2 boost takes about 20
		// seconds to wear off.
		if (!(sfxWind.volume <= 0.8f))
		{
			sfxWind.volume = sfxWind.volume - Time.deltaTime * 0.01f;
		}
	}
	public virtual void  playWind ()
	{
		PlaySound(sfxWind);
	}
	public virtual void  playCoincidence ()
	{
		PlaySound(sfxCoincidence);
	}
	public virtual void  playWrong (int jumpCompases)
	{
		if (Configuration.soundEnabled)
		{
			sfxWrong.Play();
			Debug.Log("Compases:" + jumpCompases);
			numberOfCompassesToJump += jumpCompases;
		}
	}
	public virtual void  playTimeOut ()
	{
		timerTime = 0;
		PlaySound(sfxTimeOut);
	}
	public virtual void  playShowTimer ()
	{
		timerTime = 0;
		PlaySound(sfxPreTimer);
	}
	public virtual void  playTimmer ()
	{
		// Restarts the timer clip from the beginning and clears jumps left from an earlier quest.
		timerFixedPitch = 1;
		sfxTimming.time = 0;
		sfxTimming.pitch = 1;
		onTimer = true;
		compassTimer = 0;
		numberOfCompassesToJump = 0;
		PlaySound(sfxTimming);
	}
	public virtual void  stopTimmer ()
	{
		sfxTimming.Stop();
		onTimer = false;
	}
	public virtual void  boost ()
	{
		if (Configuration.soundEnabled)
		{
			sfxWind.volume = sfxWind.volume + 0.2f;
		}
	}
	public virtual void  SetLunar ()
	{
		lunar = true;
	}
	public virtual void  FinishLunar ()
	{
		lunar = false;
		sfxWind.pitch = 1;
	}
	public virtual void  playGameOver ()
	{
		PlaySound(sfxGameOver);
	}
	public virtual void  playFinalCounter (bool record)
	{
		if (record)
		{
			PlaySound(sfxCounterRecord);
		}
		else
		{
			PlaySound(sfxCounterNormal);
		}
	}
	public virtual void  playNewRecord ()
	{
		PlaySound(sfxNewRecord);
	}
	public virtual void  SoundsGoOn ()
	{
		playWind();
	}
	public virtual void  SoundsGoOff ()
	{
		sfxCoincidence.Stop();
		sfxWrong.Stop();
		sfxWind.Stop();
		sfxPreTimer.Stop();
		sfxTimming.Stop();
		sfxTimeOut.Stop();
	}
	private void  PlaySound (AudioSource sfx)
	{
		if (Configuration.soundEnabled)
		{
			sfx.Play();
		}
	}
	public virtual void  Main (){}
}
