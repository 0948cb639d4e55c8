// Stand-in for NGUI: Localization, the component that loads a language's "key = value" text from Resources and looks keys up;
// the chosen language is kept in PlayerPrefs and comes back at the next start.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public string startingLanguage = "en";

	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (mInstance == null) mInstance = (Localization)Object.FindObjectOfType(typeof(Localization));
			return mInstance;
		}
	}

	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
			mDictionary.Clear();
			TextAsset asset = Resources.Load("Localization/" + value) as TextAsset;
			if (asset == null) return;
			foreach (string line in asset.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq < 0 || line.TrimStart().StartsWith("//")) continue;
				mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			}
		}
	}

	public void Awake()
	{
		if (mInstance != null && mInstance != this)
		{
			Destroy(gameObject);
			return;
		}
		mInstance = this;
		DontDestroyOnLoad(gameObject);
		if (mLanguage == null) currentLanguage = PlayerPrefs.GetString("Language", startingLanguage);
	}

	public void OnDestroy()
	{
		if (mInstance == this) mInstance = null;
	}

	public string Get(string key)
	{
		string val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}
}
