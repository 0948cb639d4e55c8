/*
 * Plays the tutorial from a fresh save using arrow keys and OK clicks, reading the tip label and,
 * through reflection, each platform's private colour so it can steer. ToSides brings a session to
 * the confirmed sides tip and ToSpeed must follow it. Steer keeps its target in a static field
 * between calls. The tests check the order of the tips, that completion is saved, that the sides
 * step advances only on the third touch, and that the tutorial restarts after a fall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	const string Welcome = "Welcome!", Sides = "Tilt left and right", Speed = "Tilt forward", Quest = "Land on platforms of the quest colour";
	/// <summary>
	/// Reads the private currentColor as an int, which Steer compares with the quest colour and
	/// with 0.
	/// </summary>
	static readonly FieldInfo colour = typeof(PlatformScript).GetField("currentColor", BindingFlags.NonPublic | BindingFlags.Instance);
	/// <summary>
	/// Static, so the target persists across Steer calls and across tests.
	/// </summary>
	static PlatformScript aim;

	static string Tip()
	{
		// Null means no tip is open, because the OK button exists only while a tip shows.
		return GameObject.Find("TutoOkButton") == null ? null : GUITuto.instance.tutoLbl.text;
	}

	/// <summary>From the menu on a new save to the sides tip confirmed.</summary>
	static Play ToSides()
	{
		Play play = new Play();
		play.Run("frames 5", "click buttPlay", "frames 100");
		Assert.StartsWith(Welcome, Tip());
		play.Run("click TutoOkButton", "frames 80");
		Assert.StartsWith(Sides, Tip());
		play.Run("click TutoOkButton");
		return play;
	}

	static void Swing(Play play, string key, int frames)
	{
		play.Run("key " + key + " on", "frames " + frames, "key " + key + " off");
	}

	/// <summary>Right, left and right again: three side touches, then the acceleration tip is confirmed.</summary>
	static void ToSpeed(Play play)
	{
		Swing(play, "RightArrow", 28);
		Swing(play, "LeftArrow", 56);
		Swing(play, "RightArrow", 56);
		play.Run("frames 210");
		Assert.StartsWith(Speed, Tip());
		play.Run("click TutoOkButton");
	}

	// Holds the arrow toward a platform of the next row, picked as a player watching the colours does: the quest colour, else a plain one.
	static void Steer(Play play)
	{
		Vector3 me = PlayerController.instance.transform.position;
		int quest = LevelController.instance.getQuestColor();
		// Lower is better: 0 for the quest colour, 1 for colour 0, 2 for any other.
		Func<PlatformScript, int> rank = p => (int)colour.GetValue(p) == quest ? 0 : (int)colour.GetValue(p) == 0 ? 1 : 2;
		// Retargets when there is no aim, when the aim is no longer 0.5 ahead of the player, or
		// when its colour has turned to rank 2.
		if (aim == null || aim.transform.position.z < me.z + 0.5f || rank(aim) == 2) {
			PlatformScript[] ahead = UnityEngine.Object.FindObjectsOfType(typeof(PlatformScript)).Cast<PlatformScript>().Where(p => p.transform.position.z > me.z + 0.5f).ToArray();
			float row = ahead.Min(p => p.transform.position.z);
			// Takes the nearest row, meaning platforms within 3 of the closest z, and keeps those
			// reachable sideways: 4 ahead allows |dx| below 5.9. The |x|/100 term only breaks ties
			// toward the centre.
			aim = ahead.Where(p => p.transform.position.z < row + 3 && Mathf.Abs(p.transform.position.x - me.x) < (p.transform.position.z - me.z) * 0.85f + 2.5f)
				.OrderBy(p => rank(p) + Mathf.Abs(p.transform.position.x) / 100).FirstOrDefault();
		}
		float dx = aim == null ? 0 : aim.transform.position.x - me.x;
		// A 0.5 dead zone releases both keys when the player is near the target; each call
		// advances 2 frames.
		play.Run("key LeftArrow " + (dx < -0.5f ? "on" : "off"), "key RightArrow " + (dx > 0.5f ? "on" : "off"), "frames 2");
	}

	[Fact]
	public void TipsStepThroughToCompletedWhichIsSavedAndReturnsToTheMenu()
	{
		string prefs;
		using (Play play = ToSides()) {
			prefs = play.prefs;
			ToSpeed(play);
			play.Run("key UpArrow on", "frames 50", "key UpArrow off", "key DownArrow on", "frames 50", "key DownArrow off", "frames 230");
			Assert.StartsWith(Quest, Tip());
			List<string> tips = new List<string>();
			// Loops until the scene leaves Gameplay or 20000 steps pass: it steers while no tip is
			// open, otherwise records the tip and dismisses it with both arrows released.
			for (int i = 0; i < 20000 && Application.loadedLevelName == "Gameplay"; i++) {
				if (Tip() == null) Steer(play);
				else {
					tips.Add(Tip());
					play.Run("key LeftArrow off", "key RightArrow off", "click TutoOkButton", "frames 1");
				}
			}
			Assert.Contains(tips, t => t.StartsWith("Well done!"));
			Assert.Equal(new[] { "Great combo!", "Tutorial completed! Now play for real." }, tips.Skip(tips.Count - 2));
			Assert.Contains("scene MainMenu", play.Run("frames 5", "show"));
			// The first three SwitchScene events are skipped, and element 2 holds the scene name
			// being switched to.
			Assert.Equal(new[] { "Loading", "MainMenu" }, play.Events("SwitchScene").Skip(3).Select(e => e[2]));
			Assert.True(MemoryManager.getTutorialPlayed());
			Assert.False(Configuration.instance.onTutorial);
		}
		using (Play play = new Play(prefs)) {
			Assert.Contains("pane LevelPane", play.Run("frames 5", "click buttPlay", "frames 60", "show"));
			Assert.Empty(play.Events("TutorialView"));
		}
	}

	[Fact]
	public void SidesStepAdvancesOnTheThirdSideTouchOnly()
	{
		using (Play play = ToSides()) {
			Swing(play, "RightArrow", 28);
			Swing(play, "LeftArrow", 56);
			// After two touches, 300 frames pass without any label appearing.
			Assert.DoesNotContain("TutoLabel", play.Run("frames 300", "show"));
			Swing(play, "RightArrow", 38);
			Assert.Contains("label TutoLabel: Good!", play.Run("frames 5", "show"));
		}
	}

	[Fact]
	public void AFallRestartsTheTutorialPastTheStepsDone()
	{
		using (Play play = ToSides()) {
			ToSpeed(play);
			// Holding right for 300 frames runs the player off the side, which leads to the fall
			// tip and state 5.
			play.Run("key RightArrow on", "frames 300", "key RightArrow off");
			Assert.Equal("You fell! Try again.", Tip());
			Assert.Equal(5, Level.instance.getState());
			play.Run("click TutoOkButton", "frames 60");
			Assert.Equal(0f, Level.instance.getDistance());
			play.Run("frames 20");
			Assert.StartsWith(Welcome, Tip());
			play.Run("click TutoOkButton", "frames 80");
			// After the welcome tip the next one is the speed tip, so the sides step already done
			// is skipped.
			Assert.StartsWith(Speed, Tip());
			Assert.Empty(play.Events("Score"));
			play.Run("click TutoOkButton");
		}
	}
}
