// Stand-in for NGUI: NGUITools (sound switch, activation, parenting, sound playback).
using UnityEngine;

public static class NGUITools
{
	static bool mSoundEnabled = true;
	static AudioSource mSource;

	public static bool soundEnabled
	{
		get { return mSoundEnabled; }
		set { mSoundEnabled = value; }
	}

	public static AudioSource PlaySound(AudioClip clip)
	{
		if (!mSoundEnabled || clip == null) return null;
		if (mSource == null)
		{
			GameObject go = new GameObject("NGUI Sound");
			Object.DontDestroyOnLoad(go);
			mSource = (AudioSource)go.AddComponent(typeof(AudioSource));
		}
		mSource.clip = clip;
		mSource.Play();
		return mSource;
	}

	/// <summary>A new empty object under parent, on its layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject child = new GameObject();
		child.transform.parent = parent.transform;
		child.layer = parent.layer;
		return child;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	// As NGUI does: the object is switched on, and its children too when none of them is on.
	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		foreach (Transform child in t)
			if (child.gameObject.activeSelf) return;
		foreach (Transform child in t)
			Activate(child);
	}
}
