/*
 * Drives gameplay scenes through the Play harness with scripted commands and a small autopilot,
 * then asserts on GUI objects, level state and saved preferences. Start writes a profile and
 * enters level 0 on easy. PlayUntil calls Steer once per iteration until a condition holds, the
 * frame budget runs out or the level stops playing; Steer picks a reachable platform by its
 * ColourOf index and holds the arrows toward it. WinQuest chains two PlayUntil calls and leaves
 * the last in-quest points, remaining quest points and combo in the static fields before, left and
 * combo, which tests read right after it returns. These statics and slow are shared by every test,
 * so a test that sets slow resets it itself.
 */
using System;
using UnityEngine;
using Xunit;

public class GuiTests
{
	/// <summary>
	/// Preference entries in the one "type key value" per line form that the tests pass to
	/// Play.Save; tests append more entries after it.
	/// </summary>
	const string Named = "int Tut 1\nstring kPl_Nm Ann\n";

	static Play Start(string prefs, bool go = true)
	{
		// Saves the profile, then follows the menu path into level 0 on easy, with fixed frame
		// waits so scenes and panes can settle before each click. With go false, Go is not called,
		// so the test can inspect the start screen first.
		Play play = new Play(Play.Save(prefs));
		play.Run("frames 60", "click buttPlay", "frames 20", "click Level0", "click buttLvl0Easy", "frames 200");
		if (go) play.Go();
		return play;
	}

	static void Die(Play play)
	{
		// Holds left for at most 500 single frames, stopping as soon as the state is STATE.END,
		// then releases the key so no held input carries into later commands.
		play.Run("key LeftArrow on");
		for (int i = 0; i < 500 && Level.instance.getState() != STATE.END; i++) play.Run("frames 1");
		play.Run("key LeftArrow off");
	}

	static int ColourOf(PlatformScript p)
	{
		Vector2 o = p.transform.Find("rock").renderer.material.mainTextureOffset;
		// Maps the quadrant of the rock texture offset to an index: x and y both above 0.25 gives
		// 1, only x above gives 2, only y above gives 0, and neither gives 3. No other index can
		// come out of this mapping.
		return o.x > 0.25f ? (o.y > 0.25f ? 1 : 2) : (o.y > 0.25f ? 0 : 3);
	}

	static bool slow; // aim at the nearest platforms, which keeps the pace low

	// One frame of a player who aims at a reachable platform, of the wanted colour if any, else plain, else any.
	static void Steer(Func<int, bool> wanted)
	{
		Vector3 me = Me();
		float bestScore = 1e9f, dx = 0, dz = 0;
		foreach (var (p, ex, ez) in Steering.Reachable()) {
			int c = ColourOf(p);
			// A lower score wins. A wanted colour adds 0, colour 0 adds 100, any other colour 200,
			// and the running quest colour 300 when it is not wanted. Example: a colour 0 platform
			// at ex 2, ez 10 scores 100 + 10 + 0.6 = 110.6 and loses to a wanted one at ex 0, ez
			// 30, which scores 30. With slow set, the platform's z distance ahead of the player is
			// also added, which favours near platforms.
			float score = (wanted(c) ? 0 : c == 0 ? 100 : Quest(c) ? 300 : 200) + Math.Abs(ez) + Math.Abs(ex) * 0.3f + (slow ? p.transform.position.z - me.z : 0);
			if (score < bestScore) { bestScore = score; dx = ex; dz = ez; }
		}
		// When nothing is reachable, dx and dz keep their starting 0 and are passed to Hold as
		// they are.
		Steering.Hold(dx, dz);
	}

	static bool PlayUntil(Play play, Func<bool> done, Func<int, bool> wanted, int frames = 3000)
	{
		bool ok;
		// done is checked before each step, so a condition that already holds returns at once
		// without steering. The result reports only whether done held, not which of the other
		// limits stopped the loop.
		for (int i = 0; !(ok = done()) && i < frames && Level.instance.isPlaying(); i++) Steer(wanted);
		// Releases all four arrows so that no key stays held into the next command.
		play.Run("key LeftArrow off", "key RightArrow off", "key UpArrow off", "key DownArrow off");
		return ok;
	}

	static bool OnQuest() { return LevelController.isOnColorQuest(); }
	static int Points() { return Level.instance.getPoints(); }
	static float Timer() { return LevelController.instance.getColorQuestTimer(); }
	static Vector3 Me() { return PlayerController.instance.transform.position; }
	static bool Quest(int c) { return OnQuest() && c == LevelController.instance.getQuestColor(); }

	static bool Plain(int c) { return c == 0; }

	static int before, left, combo;

	/// <summary>
	/// Drops the first character of the combo label text and parses the rest; int.Parse throws if
	/// that remainder is not a plain integer.
	/// </summary>
	static int Combo() { return int.Parse(GUIManager.guiColorQuest.comboLbl.GetComponent<UILabel>().text.Substring(1)); }

	// Plays colour quests (the running one first) aiming at their colour until one is won with at least that combo.
	static void WinQuest(Play play, int minCombo = 1)
	{
		bool won = false;
		for (int i = 0; i < 20 && !won; i++) {
			Assert.True(PlayUntil(play, OnQuest, Plain));
			// The snapshot is refreshed on every frame while the quest runs, so once it ends the
			// fields hold the values from the last frame before the end.
			Assert.True(PlayUntil(play, () => {
				if (OnQuest()) { before = Points(); left = LevelController.instance.getColorQuestPoints(); combo = Combo(); }
				return !OnQuest();
			}, Quest));
			// A quest counts as won only if Timer is still above 0.1 after it ends and the
			// recorded combo reached minCombo; otherwise another quest is tried, up to 20 in all.
			won = Timer() > 0.1f && combo >= minCombo;
		}
		Assert.True(won);
	}

	static string Table(int n)
	{
		string table = "";
		// Uses 0 as the second argument for every slot. An empty slot adds an empty name and 0,
		// which is why the expected tables end in a double space before 0.
		for (int i = 0; i < n; i++) table += MemoryManager.recordPointsName(i, 0) + " " + MemoryManager.recordPointsValue(i, 0) + " ";
		return table.Trim();
	}

	[Fact]
	public void ADefaultNamedPlayerMustTypeANameWhichIsSavedAndBringsTheStartButton()
	{
		string prefs;
		using (Play play = Start("int Tut 1\n", false)) {
			string shown = play.Run("show");
			Assert.Contains("label lblNameTooltip: Type your name", shown);
			Assert.DoesNotContain("buttStart", shown);
			shown = play.Run("click nameInput", "type Ann", "frames 30", "show");
			Assert.Contains("button buttStart \"Start\"", shown);
			Assert.DoesNotContain("lblNameTooltip", shown);
			Assert.Equal("Ann", PlayerPrefs.GetString("kPl_Nm"));
			// prefs is read before the Play is disposed, so the second Play starts from what the
			// first one saved.
			prefs = play.prefs;
		}
		using (Play play = new Play(prefs)) {
			// Repeats the menu path from Start inline so that "show" runs in the same Run call.
			string shown = play.Run("frames 60", "click buttPlay", "frames 20", "click Level0", "click buttLvl0Easy", "frames 200", "show");
			Assert.Contains("label lblName: Ann", shown);
			Assert.Contains("buttStart", shown);
			Assert.DoesNotContain("lblNameTooltip", shown);
		}
	}

	[Fact]
	public void AColourQuestShowsItsColourAndTimerScoresALandingOnItAndHidesAgain()
	{
		using (Play play = Start(Named)) {
			GUIColorQuest gui = GUIManager.guiColorQuest;
			Assert.True(PlayUntil(play, OnQuest, Plain));
			Assert.True(gui.colorQuestPaneObj.activeSelf);
			Assert.Equal(ColorManager.getColor(LevelController.instance.getQuestColor()), gui.sprColor.color);
			PlayUntil(play, () => false, Plain, 60);
			// After 60 more frames the timer fill has dropped below full but not below half.
			Assert.InRange(gui.sprTimer.fillAmount, 0.5f, 0.95f);
			WinQuest(play);
			// The score gained equals the quest points left on the last frame of the quest, with
			// up to 5 further points allowed.
			Assert.InRange(Points() - before - left, 0, 5);
			int total = Points();
			PlayUntil(play, () => false, Plain, 135);
			// After 135 frames the six marks use ColorManager colours 0 to 5. The points label
			// lies between the score at the win and the current score, and the combo pane stays up
			// with x1 until 30 more frames pass.
			for (int i = 0; i < 6; i++) Assert.Equal(ColorManager.getColor(i), ((UIWidget)gui.colorQuestPaneObj.transform.Find("sprMark" + i).GetComponent(typeof(UIWidget))).color);
			Assert.InRange(int.Parse(gui.pointsAchieveLabel.text), total, Points());
			Assert.False(gui.colorQuestPaneObj.activeSelf);
			Assert.True(gui.comboPaneObj.activeSelf);
			Assert.Equal("x1", gui.comboMultiplierLabel.text);
			PlayUntil(play, () => false, Plain, 30);
			Assert.False(gui.comboPaneObj.activeSelf);
		}
	}

	[Fact]
	public void PauseFreezesTheRunAndTheQuestAndResumeGoesOn()
	{
		using (Play play = Start(Named)) {
			Assert.True(PlayUntil(play, OnQuest, Plain));
			PlayUntil(play, () => false, Plain, 50);
			string shown = play.Run("click bttnPause", "frames 30", "show");
			Assert.Contains("button buttResume", shown);
			// Position and timer are sampled after 30 paused frames; 100 more frames must leave
			// both unchanged and every monster animation at speed 0.
			float z = Me().z, timer = Timer();
			play.Run("frames 100");
			Assert.Equal(STATE.PAUSE, Level.instance.getState());
			Assert.Equal(z, Me().z);
			Assert.Equal(timer, Timer());
			Assert.False(GUIManager.guiColorQuest.colorQuestPaneObj.activeSelf);
			foreach (AnimationState state in GameObject.Find("monster").animation) Assert.Equal(0, state.speed);
			play.Run("click buttResume");
			PlayUntil(play, () => false, Plain, 50);
			Assert.True(Me().z > z + 5);
			Assert.True(Timer() < timer - 0.5f);
			Assert.True(GUIManager.guiColorQuest.colorQuestPaneObj.activeSelf);
			Assert.Contains("button bttnPause", play.Run("show"));
			play.Run("key LeftArrow on");
			// Falls until y drops below -12, then pauses and resumes, so the test checks that the
			// game still reaches the game over buttons after a pause in the middle of a fall.
			for (int i = 0; i < 500 && Me().y > -12; i++) play.Run("frames 1");
			shown = play.Run("key LeftArrow off", "click bttnPause", "frames 30", "click buttResume", "frames 200", "show");
			Assert.Contains("level state 3", shown);
			Assert.Contains("button bttnMenu", shown);
			Assert.Contains("button bttnRestart", shown);
		}
		// A death while paused, as a death zone reports it, still ends in game over with its buttons.
		using (Play play = Start(Named)) {
			play.Run("frames 100", "click bttnPause", "frames 30");
			LevelController.instance.setStateDying(0);
			string shown = play.Run("frames 200", "show");
			Assert.Contains("level state 3", shown);
			Assert.Contains("button bttnMenu", shown);
		}
	}

	[Fact]
	public void ARecordRunShowsTheNewRecordPaneCountsUpTopsTheTableAndRestarts()
	{
		// The seeded record holds 200, so passing 200 points makes this run a new record while it
		// is still going.
		using (Play play = Start(Named + "string kP_Nm_e_0 Bob\nint kP_Vl_e_0 200\n")) {
			Assert.True(PlayUntil(play, () => Points() > 200, Plain));
			Assert.True(GUIManager.guiScore.newRecordObj.activeSelf);
			Die(play);
			int points = Points();
			// Right after death the record pane's score is still counting up, so it lies strictly
			// between 0 and the final points.
			Assert.InRange(int.Parse(GUIManager.guiNewRecord.scoreLbl.text), 1, points - 1);
			string shown = play.Run("frames 100", "show");
			Assert.Contains("label lblRecordScore: " + points, shown);
			Assert.Contains("label lblPopUpPoints: " + points, shown);
			Assert.DoesNotContain("lblGameOverScore", shown);
			Assert.Equal("Ann " + points + " Bob 200  0", Table(3));
			Assert.Equal(points, PlayerPrefs.GetInt("kP_Vl_e_0"));
			shown = play.Run("click bttnRestart", "frames 50", "show");
			Assert.Equal(STATE.IDLE, Level.instance.getState());
			Assert.Contains("buttStart", shown);
			Assert.DoesNotContain("lblRecordScore", shown);
		}
	}

	[Fact]
	public void RunsBelowTheBestOrBelowMinRecordShowGameOverAndEnterTheTableInOrder()
	{
		// Two seeded records of 100 and 10 let both runs land between them or on top, which checks
		// the ordering of the table.
		using (Play play = Start(Named + "string kP_Nm_e_0 Bob\nint kP_Vl_e_0 100\nstring kP_Nm_e_1 Cid\nint kP_Vl_e_1 10\n")) {
			PlayUntil(play, () => Points() >= 30, Plain);
			Die(play);
			int first = Points();
			string shown = play.Run("frames 100", "show");
			Assert.Contains("label lblGameOverScore: " + first, shown);
			Assert.Contains("label lblGameOverBest: 100", shown);
			Assert.Contains("label lblGameOverName: Bob", shown);
			Assert.DoesNotContain("lblRecordScore", shown);
			play.Run("click bttnRestart", "frames 50");
			// Restart returns to the start screen, so Go is needed again before the second run.
			play.Go();
			PlayUntil(play, () => Points() >= 110, Plain);
			Die(play);
			int second = Points();
			// The second run beats 100 but stays at or under Level.MIN_RECORD, so game over is
			// shown instead of the record pane, while the table still puts the run first.
			Assert.InRange(second, 101, Level.MIN_RECORD);
			Assert.Contains("label lblGameOverScore: " + second, play.Run("frames 100", "show"));
			Assert.Equal("Ann " + second + " Bob 100 Ann " + first + " Cid 10  0", Table(5));
		}
	}

	[Fact]
	public void RightColourScoresPointsTimesComboWrongColourCostsTimeAndComboTimeOutLosesIt()
	{
		using (Play play = Start(Named)) {
			GUIColorQuest gui = GUIManager.guiColorQuest;
			WinQuest(play, 2);
			// With a combo of at least 2, the win pays the remaining quest points times the combo,
			// again with up to 5 points to spare.
			Assert.InRange(Points() - before - left * combo, 0, 5);
			Assert.True(PlayUntil(play, OnQuest, Plain));
			int shown = Combo();
			PlayUntil(play, () => false, Plain, 30);
			float timer = Timer(), drop = 0;
			// Measures the timer drop between frames and stops at the first drop above 1. It
			// steers only at colours that are neither 0 nor the quest colour.
			Assert.True(PlayUntil(play, () => {
				drop = timer - Timer();
				timer = Timer();
				return drop > 1;
			}, c => c != 0 && !Quest(c)));
			// The measured drop must be between 1.8 and 1.83, and the combo label must go down by
			// exactly one.
			Assert.InRange(drop, 1.8f, 1.83f);
			Assert.Equal(shown - 1, Combo());
			Assert.Equal("[fbc520]Wrong colour!", GUIManager.instance.lblMessage.text);
			WinQuest(play, 2);
			Assert.True(PlayUntil(play, OnQuest, Plain));
			// slow keeps the player on near platforms so the quest runs out of time; it is reset
			// at once because it is a shared static.
			slow = true;
			Assert.True(PlayUntil(play, () => !OnQuest(), Plain));
			slow = false;
			Assert.True(Combo() > 1);
			Assert.Equal("[FB0000]Combo lost!", GUIManager.instance.lblMessage.text);
			Assert.True(gui.timeOutLabel.activeSelf);
			Assert.True(PlayUntil(play, OnQuest, Plain));
			Assert.False(gui.comboLbl.activeSelf);
		}
	}

	[Fact]
	public void TheSoundButtonStopsAndRestartsTheLevelSoundsAndCuesObeyIt()
	{
		using (Play play = Start(Named)) {
			AudioLevel audio = AudioLevel.instance;
			PlayUntil(play, () => false, Plain, 50);
			play.Run("click bttnPause", "frames 20");
			Assert.True(GameObject.Find("iconSound") != null && GameObject.Find("iconNoSound") == null);
			play.Run("click bttnSound", "frames 20");
			Assert.False(Configuration.soundEnabled);
			Assert.Equal(0, PlayerPrefs.GetInt("Sfx"));
			Assert.False(audio.sfxWind.isPlaying);
			Assert.True(GameObject.Find("iconNoSound") != null && GameObject.Find("iconSound") == null);
			play.Run("click buttResume");
			Assert.True(PlayUntil(play, OnQuest, Plain));
			PlayUntil(play, () => false, Plain, 30);
			Assert.False(audio.sfxTimming.isPlaying);
			play.Run("click bttnPause", "frames 20", "click bttnSound", "frames 20");
			Assert.True(Configuration.soundEnabled);
			Assert.True(audio.sfxWind.isPlaying);
			Assert.Equal(1, PlayerPrefs.GetInt("Sfx"));
		}
	}

	[Fact]
	public void AComboOnTheFirstWorldUnlocksTheNextWhichTheNextLevelButtonPlays()
	{
		// level_1_condition is a static, so it is lowered to 2 here and restored in finally, where
		// other tests read the usual value again.
		int condition = Configuration.level_1_condition;
		Configuration.level_1_condition = 2;
		try {
			using (Play play = Start(Named)) {
				WinQuest(play);
				Die(play);
				Assert.Contains("label lblUnlockLevel: New world unlocked!", play.Run("frames 50", "show"));
				Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Lvl"), PlayerPrefs.GetInt("Diff") });
				play.Run("click bttnNextLevel", "frames 200");
				Assert.Equal("Gameplay", Application.loadedLevelName);
				Assert.Equal(new[] { 1, 1 }, new[] { Configuration.instance.getCurrentWorld(), Configuration.instance.getLevelDiff() });
			}
		} finally { Configuration.level_1_condition = condition; }
	}

	[Fact]
	public void PurpleUnlocksOnPointsInPlayAndWorldTwoWithPinkOnlyOnNormal()
	{
		// Both thresholds are statics that are lowered for the test and restored in finally.
		int purple = Configuration.char_purple_condition, world = Configuration.level_2_condition;
		Configuration.char_purple_condition = 40; Configuration.level_2_condition = 60;
		try {
			using (Play play = Start(Named + "int Lvl 1\nint Diff 1\n")) {
				Assert.True(PlayUntil(play, () => Points() > 40, Plain));
				Assert.True(GUIManager.instance.unlockCharPane.activeSelf);
				// U_CH is a bit mask: bits 0 and 1 are already set, and passing 40 points during
				// play adds the PURPLE bit.
				Assert.Equal(1 | 2 | 1 << CHAR_SLUG.PURPLE, PlayerPrefs.GetInt("U_CH"));
				PlayUntil(play, () => Points() >= 70, Plain);
				Assert.False(GUIManager.instance.unlockCharPane.activeSelf);
				Die(play);
				// The easy run leaves Lvl at 1 even after 60 points; only the later Normal run
				// sets Lvl and Diff to 2 and adds the PINK bit.
				Assert.Equal(1, PlayerPrefs.GetInt("Lvl"));
				play.Run("click bttnMenu", "frames 200", "click buttPlay", "frames 20", "click Level0", "click buttLvl0Normal", "frames 200");
				play.Go();
				PlayUntil(play, () => Points() >= 60, Plain);
				Die(play);
				Assert.Contains("label lblUnlockLevel", play.Run("frames 20", "show"));
				Assert.Equal(new[] { 2, 2 }, new[] { PlayerPrefs.GetInt("Lvl"), PlayerPrefs.GetInt("Diff") });
				Assert.Equal(1 | 2 | 1 << CHAR_SLUG.PURPLE | 1 << CHAR_SLUG.PINK, PlayerPrefs.GetInt("U_CH"));
			}
		} finally { Configuration.char_purple_condition = purple; Configuration.level_2_condition = world; }
	}
}
