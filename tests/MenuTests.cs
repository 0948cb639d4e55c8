/*
 * Runs menu scenes through the Play harness, clicking objects by name and checking animations,
 * sprites, audio, localization, saved preferences and the text printed by "show" and OpenURL.
 * Saved starts from written preferences, while new Play() starts from the harness default. Tests
 * that open a second Play pass the first one's play.prefs, so the second run sees what the first
 * saved. Shown reports whether a named child sprite, such as a lock, is enabled; this is how the
 * tests detect locked characters and worlds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A profile with a name already set. Tests that add entries to it start with a newline,
	/// because this string has no trailing one.
	/// </summary>
	const string Played = "int Tut 1\nstring kPl_Nm Tester";

	static Play Saved(string prefs) { return new Play(Play.Save(prefs)); }

	static Animation Anim(string name) { return GameObject.Find(name).animation; }
	static UISprite Sprite(string name) { return (UISprite)GameObject.Find(name).GetComponent(typeof(UISprite)); }
	/// <summary>
	/// Both lookups must succeed; if either object is missing, the cast or the property access
	/// throws instead of returning false.
	/// </summary>
	static bool Shown(string obj, string sprite) { return ((UISprite)GameObject.Find(obj).transform.Find(sprite).GetComponent(typeof(UISprite))).enabled; }

	[Fact]
	public void ConfigButtonsPopOutAndBackAndSoundTogglesTheSavedSettingIconAndMusic()
	{
		using (Play play = new Play()) {
			play.Run("frames 20", "click buttConfig", "frames 1");
			// One frame after the config click, both the sound button pop and the wheel spin are
			// playing.
			Assert.True(Anim("buttSound").IsPlaying("PopSound") && Anim("buttConfig").IsPlaying("ConfigWheel"));
			play.Run("frames 40", "click buttSound", "frames 1");
			Assert.False(Anim("buttInfo").isPlaying);
			AudioSource music = (AudioSource)GameObject.Find("MenuMusic").GetComponent(typeof(AudioSource));
			Assert.False(Configuration.soundEnabled || music.isPlaying);
			// Passing 1 as the default means a missing Sfx key fails the assert, so reading 0
			// shows that the off state was written.
			Assert.Equal(0, PlayerPrefs.GetInt("Sfx", 1));
			Assert.True(GameObject.Find("iconSound") == null && GameObject.Find("iconNoSound") != null);
			play.Run("frames 15", "click buttSound", "click buttConfig", "frames 1");
			Assert.True(Configuration.soundEnabled && music.isPlaying && GameObject.Find("iconSound") != null);
			// Closing the config plays PopLang backwards at speed -1, and 40 frames later neither
			// button animation is still playing.
			Assert.Equal(-1, Anim("buttLang")["PopLang"].speed);
			play.Run("frames 40");
			Assert.False(Anim("buttLang").isPlaying || Anim("buttConfig").isPlaying);
		}
	}

	[Fact]
	public void InfoPaneOpensScrollsLogsItsViewOnceAndBackClosesIt()
	{
		using (Play play = new Play()) {
			play.Run("frames 5", "click buttConfig", "frames 40", "click buttInfo", "frames 1");
			// The back button is not there one frame after opening; it appears within 30 frames,
			// while the info camera moves down.
			Assert.Null(GameObject.Find("buttBack"));
			Assert.True(((BoxCollider)GameObject.Find("InfoScroll").GetComponent(typeof(BoxCollider))).enabled);
			float top = GameObject.Find("InfoCamera").transform.position.y;
			Assert.Contains("button buttBack", play.Run("frames 30", "show"));
			Assert.True(GameObject.Find("InfoCamera").transform.position.y < top);
			play.Run("click buttBack", "frames 1");
			Assert.Null(GameObject.Find("InfoPane"));
			play.Run("click buttInfo", "frames 30", "click buttBack", "frames 1");
			// The pane is opened twice, but the InfoView event must be logged only once.
			Assert.Single(play.Events("InfoView"));
		}
	}

	[Fact]
	public void SpanishChangesTheTextsAndTheFlagAndStaysAfterClosingAndAtTheNextStart()
	{
		string prefs;
		using (Play play = new Play()) {
			prefs = play.prefs;
			play.Run("frames 5", "click buttLang", "frames 5", "click buttSp", "click buttBack", "frames 5");
			Assert.Equal("sp", Localization.instance.currentLanguage);
			Assert.Equal("Lang_sp_icon", Sprite("flag").spriteName);
		}
		using (Play again = new Play(prefs)) {
			// The second Play is built from the first one's prefs, so the Spanish ranking text
			// shows that the language choice was kept.
			Assert.Contains("Naranja fácil -", again.Run("frames 5", "click buttRank", "frames 15", "show"));
		}
	}

	[Fact]
	public void CharacterSelectionChangesTheCharacterAndStarsShowsLocksAndBackSavesIt()
	{
		using (Play play = new Play()) {
			play.Run("frames 5", "click buttChar", "frames 2");
			// On a fresh profile, character 1 is unlocked and character 4 is locked. Picking the
			// locked one hides the stats pane and leaves currChar at 1.
			Assert.False(Shown("buttChar1", "lock"));
			Assert.True(Shown("buttChar4", "lock"));
			play.Run("click buttChar1", "frames 2");
			Assert.Equal(1, Configuration.currChar);
			Assert.True(GameObject.Find("MenuCharacter").animation.IsPlaying("hello"));
			Assert.True(Sprite("1_acc_star_2").enabled);
			Assert.False(Sprite("0_speed_star_2").enabled);
			play.Run("click buttChar4", "frames 2");
			Assert.Null(GameObject.Find("StatsPane"));
			play.Run("click buttBack", "frames 2");
			Assert.Equal(1, Configuration.currChar);
			Assert.Equal(1, PlayerPrefs.GetInt("S_CH"));
			// Back stores the selection under S_CH and 2 under acc, the same count as the
			// 1_acc_star_2 sprite enabled above.
			Assert.Equal(2, PlayerPrefs.GetInt("acc"));
		}
	}

	[Fact]
	public void RankingListsEachLevelOfTheChosenDifficultyWithADashWithoutABest()
	{
		using (Play play = new Play()) {
			string easy = play.Run("frames 5", "click buttRank", "frames 15", "show");
			Assert.Contains("label New Game Object: Psycho easy -", easy);
			string medium = play.Run("click buttMedOff", "frames 15", "show");
			// Counting separators gives the number of rank labels; four on medium, matching
			// RankContainer's four children, shows that the easy rows were replaced rather than
			// appended to.
			Assert.Equal(4, medium.Split("label New Game Object: ").Length - 1);
			Assert.Equal(4, GameObject.Find("RankContainer").transform.Cast<Transform>().Count());
			Assert.Contains("Orange medium -", medium);
			Assert.Contains("button buttMedOn", medium);
			Assert.DoesNotContain("easy", medium);
		}
	}

	[Fact]
	public void ADifficultyButtonSetsWorldAndDifficultyAndLoadsGameplayThroughLoading()
	{
		using (Play play = Saved(Played + "\nint Lvl 2\nint Diff 2")) {
			// The saved Lvl 2 and Diff 2 make world 2 playable on hard. The click passes through
			// the Loading scene, and Gameplay appears 5 frames later.
			Assert.Contains("label LevelTitle2: Space", play.Run("frames 5", "click buttPlay", "frames 2", "show"));
			string printed = play.Run("click Level2", "click buttLvl2Hard", "show");
			Assert.Equal(2, Configuration.instance.getCurrentWorld());
			Assert.Equal(2, Configuration.instance.getLevelDiff());
			Assert.Contains("scene Loading", printed);
			Assert.Contains("scene Gameplay", play.Run("frames 5", "show"));
		}
	}

	[Fact]
	public void LockedWorldsAndDifficultiesDoNotStartUntilTheyAreUnlocked()
	{
		using (Play play = Saved(Played)) {
			// Clicks on locked worlds 1 and 3 open nothing, so only world 0's Easy button shows.
			// After unlockNextWorld, world 1's Normal button loads.
			string shown = play.Run("frames 5", "click buttPlay", "frames 2", "click Level1", "click Level3", "click Level0", "show");
			Assert.True(Shown("Level1", "alock") && !Shown("Level0", "alock"));
			Assert.Contains("button buttLvl0Easy", shown);
			Assert.DoesNotContain("buttLvl0Normal", shown);
			Assert.DoesNotContain("buttLvl1", shown);
			Configuration.instance.unlockNextWorld();
			shown = play.Run("click buttBack", "frames 2", "click buttPlay", "frames 2", "click Level1", "frames 1", "click buttLvl1Normal", "show");
			Assert.Contains("scene Loading", shown);
		}
	}

	[Fact]
	public void SocialButtonsOpenTheirAddresses()
	{
		using (Play play = new Play()) {
			// The Facebook address is opened twice, from the menu and from the info pane, and the
			// Twitter address once.
			string printed = play.Run("frames 5", "click buttFB", "click buttTW", "click buttInfo", "frames 2", "click buttInfoFB");
			Assert.Contains("OpenURL: http://twitter.com/StudioLikeitTest", printed);
			Assert.Equal(2, printed.Split("OpenURL: http://www.facebook.com/StudioLikeitTest").Length - 1);
		}
	}

	[Fact]
	public void MenuCharacterDoesTricksOnATimerAndOnATapAndTurnsBoredAndFunnyAgain()
	{
		using (Play play = new Play()) {
			play.Run("frames 5");
			Animation anim = GameObject.Find("MenuCharacter").animation;
			play.Run("click MenuCharacter");
			// A tap starts one of the two tricks. Over 2500 frames each new clip is recorded once
			// per stretch, and the order must show tricks alternating with funny, then boring and
			// idle, then funny again.
			Assert.True(anim.IsPlaying("backflip") || anim.IsPlaying("onefoot"));
			List<string> seen = new List<string>();
			for (int i = 0; i < 2500; i++) {
				play.Run("frames 1");
				foreach (string clip in new[] { "funny", "backflip", "onefoot", "boring", "idle", "hello" })
					if (anim.IsPlaying(clip) && (seen.Count == 0 || seen[seen.Count - 1] != clip)) seen.Add(clip);
			}
			string order = string.Join(" ", seen);
			Assert.Matches("^(backflip|onefoot) funny (backflip|onefoot) funny.* boring idle.* funny", order);
		}
	}

	[Fact]
	public void CharThreeShowsItsPointsConditionWhileLocked()
	{
		using (Play play = new Play()) {
			play.Run("frames 5", "click buttChar", "frames 2", "click buttChar3");
			Assert.Equal("Score 5000 points in one run to unlock this character", ((UILabel)GameObject.Find("LockedPane").GetComponent(typeof(UILabel))).text);
		}
	}

	[Fact]
	public void PortugueseRollsBackToEnglishOnCloseUnlessSpanishWasChosenAfter()
	{
		using (Play play = new Play()) {
			play.Run("frames 5", "click buttLang", "frames 5", "click buttBr");
			Assert.Equal("br", Localization.instance.currentLanguage);
			play.Run("click buttBack", "frames 5");
			// Portuguese does not stay: Back restores English and its flag. Spanish picked after
			// buttGr does stay.
			Assert.Equal("en", Localization.instance.currentLanguage);
			Assert.Equal("Lang_en_icon", Sprite("flag").spriteName);
			play.Run("click buttLang", "frames 5", "click buttGr", "click buttSp", "click buttBack", "frames 5");
			Assert.Equal("sp", Localization.instance.currentLanguage);
		}
	}

	[Fact]
	public void AfterARunTheRankingShowsTheLevelsBestAndTheGameOverMailOpensAndUnlocksCharTwo()
	{
		string prefs;
		using (Play play = Saved(Played)) {
			prefs = play.prefs;
			// Holding left for 500 frames ends the run with some points. These then show as the
			// Orange easy best, followed by a newline, while Spiral still shows a dash.
			play.Run("frames 5", "click buttPlay", "frames 2", "click Level0", "click buttLvl0Easy", "frames 100", "click buttStart", "frames 100", "key LeftArrow on", "frames 500", "key LeftArrow off");
			int points = Level.instance.getPoints();
			Assert.True(points > 0);
			// The game over mail button prints a mailto OpenURL, and after the run character 2's
			// lock is no longer shown.
			Assert.Contains("OpenURL: mailto:", play.Run("click bttnMail"));
			string shown = play.Run("click bttnMenu", "frames 20", "click buttRank", "frames 15", "show");
			Assert.Contains("Orange easy " + points + "\n", shown);
			Assert.Contains("Spiral easy -", shown);
			play.Run("click buttBack", "frames 20", "click buttChar", "frames 2");
			Assert.False(Shown("buttChar2", "lock"));
		}
		using (Play again = new Play(prefs)) {
			again.Run("frames 5", "click buttChar", "frames 2", "click buttChar2", "frames 2");
			// A fresh Play from the same prefs can select character 2, so the unlock was saved.
			Assert.Equal(2, Configuration.currChar);
		}
	}

	[Fact]
	public void PlayDoesNotOpenTheLevelPaneOverAnotherPane()
	{
		using (Play play = Saved(Played)) {
			play.Run("frames 5", "click buttInfo", "frames 5", "click buttPlay", "frames 2");
			// With the info pane open, Play must not open the level pane, and Back must then close
			// the info pane.
			Assert.Null(GameObject.Find("LevelPane"));
			play.Run("click buttBack", "frames 2");
			Assert.Null(GameObject.Find("InfoPane"));
		}
	}

	[Fact]
	public void SoundSavedOffKeepsTheMenuQuietAndShowsTheNoSoundIcon()
	{
		using (Play play = Saved("int Sfx 0")) {
			play.Run("frames 5");
			// With Sfx saved as 0, the menu music stays off from the start and the no-sound icon
			// replaces the sound icon.
			Assert.False(((AudioSource)GameObject.Find("MenuMusic").GetComponent(typeof(AudioSource))).isPlaying);
			Assert.True(GameObject.Find("iconSound") == null && GameObject.Find("iconNoSound") != null);
		}
	}

	[Fact]
	public void SocialButtonsStayAfterAQuickBackFromTheRanking()
	{
		using (Play play = new Play()) {
			// Going back after only 2 frames of the ranking must still leave the social buttons
			// present 40 frames later.
			Assert.Contains("button buttFB", play.Run("frames 5", "click buttRank", "frames 2", "click buttBack", "frames 40", "show"));
		}
	}
}
