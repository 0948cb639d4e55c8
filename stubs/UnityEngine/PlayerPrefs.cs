// Stand-in for the Unity engine: PlayerPrefs kept in a text file (env UNITY_PLAYERPREFS, default playerprefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string filePath;
		static Dictionary<string, object> prefs;

		/// <summary>
		/// Changes reach the file only through Save or at process exit; Unity keeps prefs in
		/// platform storage and also has GetFloat and SetFloat.
		/// </summary>
		static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (prefs != null) Save(); }; }

		// Setting the path reloads the prefs from that file.
		public static string path
		{
			get { return filePath ?? (filePath = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.txt"); }
			set { filePath = value; prefs = null; Load(); }
		}

		static Dictionary<string, object> Load()
		{
			if (prefs != null) return prefs;
			prefs = new Dictionary<string, object>();
			if (!File.Exists(path)) return prefs;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] part = line.Split('\t');
				if (part.Length != 3) continue;
				string key = Unescape(part[1]), value = Unescape(part[2]);
				if (part[0] == "int") prefs[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else prefs[key] = value;
			}
			return prefs;
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Load())
			{
				string type = kv.Value is int ? "int" : "string";
				string value = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Load().TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Load()[key] = value; }
		public static void SetString(string key, string value) { Load()[key] = value; }
	}
}
