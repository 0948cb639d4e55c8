// Stand-in for the Unity engine: Resources.Load from the repo's Resources folder; TextAsset, Texture, Texture2D, Material.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static string root;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Root()
		{
			if (root != null) return root;
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); root == null && d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) root = Path.Combine(d.FullName, "Resources");
			return root;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// <path>.txt -> TextAsset, .png -> Texture2D, .mat -> Material, .<ComponentType> -> that component on a detached prefab object.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(Root() ?? ".", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
			{
				Object obj;
				if (!loaded.TryGetValue(file, out obj))
				{
					string name = Path.GetFileName(path), ext = Path.GetExtension(file).Substring(1);
					// A .png gives an empty Texture2D with no pixels or size, and a .mat gives a
					// default Material, while Unity loads the stored image and material settings.
					if (ext == "txt") obj = new TextAsset { text = File.ReadAllText(file) };
					else if (ext == "png") obj = new Texture2D();
					else if (ext == "mat") obj = new Material();
					else
					{
						Type type = Engine.FindType(ext);
						if (type == null) continue;
						obj = GameObject.CreatePrefab(name).AddComponent(type);
					}
					obj.name = name;
					loaded[file] = obj;
				}
				if (systemTypeInstance.IsInstanceOfType(obj)) return obj;
			}
			return null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		internal Renderer owner;
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture; color = source.color;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
		}
	}
}
