using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's start: does the host's part that Unity does (loads the first scene, runs the frames) and plays
/// the scenes from typed commands, one a line, on standard input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
		Application.Quit();
	}

	public static void Start()
	{
		SceneBuilder.Register();
		Application.LoadLevel("Bridafen");
		Application.RunFrames(1);
	}

	public static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		Console.WriteLine("> " + line);
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (command) {
		case "frames":
			Application.RunFrames(int.Parse(rest));
			break;
		case "click":
			GameObject target = GameObject.Find(rest);
			if (target == null) Console.WriteLine("no active object " + rest);
			else if (target.GetComponent(typeof(UIButtonMessage)) != null) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			else {
				// NGUI's camera sends OnClick to a tapped object whose collider takes taps.
				Collider hit = (Collider)target.GetComponent(typeof(Collider));
				if (hit != null && hit.enabled) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Tap(target);
			}
			break;
		case "type":
			UIInput input = (UIInput)UnityEngine.Object.FindObjectOfType(typeof(UIInput));
			if (input == null) Console.WriteLine("no name field on screen");
			else input.Submit(rest);
			break;
		case "key":
			Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[0]), words[1] == "on");
			break;
		case "tilt":
			Input.acceleration = new Vector3(Number(words[0]), Number(words[1]), Number(words[2]));
			break;
		case "show":
			Console.Write(Show());
			break;
		default:
			Console.WriteLine("commands: frames N | click NAME | type TEXT | key NAME on|off | tilt X Y Z | show");
			break;
		}
	}

	/// <summary>A tap on an object of the scene: Fire1 pressed for one frame at its place on the screen.</summary>
	static void Tap(GameObject target)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		Input.SetButton("Fire1", true);
		Application.RunFrames(1);
		Input.SetButton("Fire1", false);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>The scene, the active panes, buttons and labels with their texts, and in Gameplay the level and the player.</summary>
	public static string Show()
	{
		StringBuilder text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (Transform obj in UnityEngine.Object.FindObjectsOfType(typeof(Transform))) {
			if (obj.name.EndsWith("Pane") || obj.name.EndsWith("pane")) text.Append("  pane " + obj.name + "\n");
		}
		foreach (UIButtonMessage butt in UnityEngine.Object.FindObjectsOfType(typeof(UIButtonMessage))) {
			Transform label = butt.transform.Find("Label");
			UILabel lbl = label == null ? null : (UILabel)label.GetComponent(typeof(UILabel));
			text.Append("  button " + butt.name + (lbl != null && lbl.text != "" ? " \"" + lbl.text + "\"" : "") + "\n");
		}
		foreach (UILabel lbl in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) {
			if (lbl.enabled && lbl.name != "Label" && !string.IsNullOrEmpty(lbl.text))
				text.Append("  label " + lbl.name + ": " + lbl.text + "\n");
		}
		foreach (GUIText gui in UnityEngine.Object.FindObjectsOfType(typeof(GUIText))) {
			if (gui.enabled) text.Append("  text " + gui.name + ": " + gui.text + "\n");
		}
		if (Application.loadedLevelName == "Gameplay") {
			text.Append(string.Format(CultureInfo.InvariantCulture, "  level state {0} points {1} distance {2:0.0}\n",
				Level.instance.getState(), Level.instance.getPoints(), Level.instance.getDistance()));
			GameObject player = GameObject.Find("MainPlayer");
			if (player != null) text.Append("  player at " + player.transform.position + "\n");
		}
		return text.ToString();
	}
}
