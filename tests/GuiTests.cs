using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class GuiTests
{
	readonly ITestOutputHelper log;
	public GuiTests(ITestOutputHelper log) { this.log = log; }

	static Play Start(string prefs)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, prefs.Replace(' ', '\t'));
		Play play = new Play(path);
		play.Run("frames 60", "click buttPlay", "frames 20", "click buttLvl0Easy", "frames 200");
		return play;
	}

	static int ColourOf(PlatformScript p)
	{
		Vector2 o = p.transform.Find("rock").renderer.material.mainTextureOffset;
		return o.x > 0.25f ? (o.y > 0.25f ? 1 : 2) : (o.y > 0.25f ? 0 : 3);
	}

	// Steers one frame toward the platform of the next row that best fits the wish (wanted colour, else plain, else any).
	static void Steer(Play play, Func<int, bool> wanted)
	{
		Transform player = PlayerController.instance.transform;
		float rowZ = float.MaxValue;
		UnityEngine.Object[] all = UnityEngine.Object.FindObjectsOfType(typeof(PlatformScript));
		foreach (PlatformScript p in all)
			if (p.transform.position.z > player.position.z + 0.5f && p.transform.position.y > -0.5f) rowZ = Math.Min(rowZ, p.transform.position.z);
		PlatformScript best = null;
		float bestScore = float.MaxValue;
		foreach (PlatformScript p in all) {
			Vector3 pos = p.transform.position;
			if (pos.z > rowZ + 4 || pos.z < rowZ || pos.y <= -0.5f) continue;
			int c = ColourOf(p);
			float score = (wanted(c) ? 0 : c == 0 ? 100 : 200) + Math.Abs(pos.x - player.position.x);
			if (score < bestScore) { bestScore = score; best = p; }
		}
		float dx = best == null ? 0 : best.transform.position.x - player.position.x;
		play.Run("key LeftArrow " + (dx < -0.5f ? "on" : "off"), "key RightArrow " + (dx > 0.5f ? "on" : "off"), "frames 1");
	}

	static bool PlayUntil(Play play, Func<bool> done, Func<int, bool> wanted, int frames = 3000)
	{
		for (int i = 0; i < frames && !done(); i++) Steer(play, wanted);
		play.Run("key LeftArrow off", "key RightArrow off");
		return done();
	}

	static bool Quest(int c) { return LevelController.isOnColorQuest() && c == LevelController.instance.getQuestColor(); }

	[Fact]
	public void Probe()
	{
		using (Play play = Start("int Tut 1\nstring kPl_Nm Ann\n")) {
			play.Run("key KeypadEnter on", "frames 2", "key KeypadEnter off");
			int successes = 0;
			for (int i = 0; i < 8 && Level.instance.isPlaying(); i++) {
				PlayUntil(play, LevelController.isOnColorQuest, c => false);
				int pts = Level.instance.getPoints();
				bool ok = PlayUntil(play, () => !LevelController.isOnColorQuest(), Quest);
				log.WriteLine("quest " + i + " ended " + ok + " dpts " + (Level.instance.getPoints() - pts) + " t=" + LevelController.instance.getColorQuestTimer() + " state " + Level.instance.getState());
				if (LevelController.instance.getColorQuestTimer() > 0.2f) successes++;
			}
			log.WriteLine("successes " + successes);
		}
	}
}
