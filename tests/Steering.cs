using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>What a player steering a run sees and does, one frame at a time.</summary>
static class Steering
{
	static float lastY;

	/// <summary>The platforms the player can still land on, each with the sideways and forward way left to it.</summary>
	public static List<(PlatformScript platform, float ex, float ez)> Reachable()
	{
		var found = new List<(PlatformScript, float, float)>();
		Vector3 me = PlayerController.instance.transform.position;
		float vy = (me.y - lastY) / 0.02f, speed = PlayerController.instance.getSpeed();
		lastY = me.y;
		foreach (PlatformScript p in UnityEngine.Object.FindObjectsOfType(typeof(PlatformScript))) {
			Vector3 pos = p.transform.position;
			float disc = vy * vy + 56 * (me.y - pos.y);
			if (pos.y < -0.5f || pos.z < me.z - 3 || disc < 0) continue;
			float t = (vy + (float)Math.Sqrt(disc)) / 28, ez = pos.z - me.z - speed * t, ex = pos.x - me.x;
			if (t < 0.05f || Math.Abs(ez) > 2 * t * t + 3 || Math.Abs(ex) > 17 * t + 3) continue;
			found.Add((p, ex, ez));
		}
		return found;
	}

	/// <summary>Holds the arrows toward the way left (dx sideways, dz forward) for one frame.</summary>
	public static void Hold(float dx, float dz)
	{
		foreach (string command in new[] { "key LeftArrow " + (dx < -0.4f ? "on" : "off"), "key RightArrow " + (dx > 0.4f ? "on" : "off"),
			"key UpArrow " + (dz > 0.3f ? "on" : "off"), "key DownArrow " + (dz < -0.3f ? "on" : "off"), "frames 1" })
			Program.Run(command);
	}
}
