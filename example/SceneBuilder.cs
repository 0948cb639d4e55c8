using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part of the engine: builds each scene in code, with the objects, names, components and
/// field references that the game's scripts look up, and registers the builders under the scene names.
/// </summary>
public static partial class SceneBuilder
{
	static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	public static void Register()
	{
		Application.RegisterScene("Bridafen", () => { named.Clear(); BuildBridafen(); });
		Application.RegisterScene("Loading", () => { named.Clear(); BuildLoading(); });
		Application.RegisterScene("MainMenu", () => { named.Clear(); BuildMenu(); });
		Application.RegisterScene("Gameplay", BuildGameplay);
	}

	public static void BuildGameplay()
	{
		named.Clear();
		BuildGameplayWorld();
		BuildGameplayGui();
		BuildGameplayTuto();
	}

	/// <summary>The last object built under this name in the current scene, active or not.</summary>
	public static GameObject Named(string name)
	{
		GameObject obj;
		return named.TryGetValue(name, out obj) ? obj : null;
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject obj = parent != null && parent.isPrefab ? GameObject.CreatePrefab(name) : new GameObject(name);
		if (parent != null) obj.transform.parent = parent.transform;
		obj.transform.localPosition = new Vector3(x, y, z);
		named[name] = obj;
		return obj;
	}

	public static GameObject Prefab(string name)
	{
		GameObject obj = GameObject.CreatePrefab(name);
		named[name] = obj;
		return obj;
	}

	public static T Add<T>(GameObject obj) where T : Component
	{
		return (T)obj.AddComponent(typeof(T));
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>A button that sends method to target when clicked, as NGUI's button messages do; with a "Label" child.</summary>
	public static GameObject Button(string name, GameObject parent, GameObject target, string method, string text = "")
	{
		GameObject butt = Obj(name, parent);
		UIButtonMessage message = Add<UIButtonMessage>(butt);
		message.target = target;
		message.functionName = method;
		Label("Label", butt, text);
		return butt;
	}
}
