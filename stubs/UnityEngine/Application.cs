// Stand-in for the Unity engine: Application (scenes, frames, quit), Time, Screen, Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static string pending;
		static bool loading;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static string loadedLevelName { get; private set; } = "";

		public static void RegisterScene(string name, Action build)
		{
			scenes.RemoveAll(s => s.Key == name);
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void LoadLevel(string name)
		{
			pending = name;
			if (Engine.inFrame || loading) return;
			loading = true;
			try
			{
				while (pending != null)
				{
					string level = pending;
					pending = null;
					int index = scenes.FindIndex(s => s.Key == level);
					if (index < 0) { Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings."); continue; }
					Engine.DestroyAll(true);
					loadedLevelName = level;
					Engine.Build(scenes[index].Value);
				}
			}
			finally { loading = false; }
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Engine.Frame();
				if (pending != null) LoadLevel(pending);
			}
		}

		public static void Quit()
		{
			Engine.DestroyAll(false);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Only prints the address; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Time
	{
		internal static double now;
		/// <summary>
		/// A fixed 0.02 seconds per frame scaled by timeScale; Unity measures the real length of
		/// each frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float time { get { return (float)now; } }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("ERROR: " + exception); }
	}
}
