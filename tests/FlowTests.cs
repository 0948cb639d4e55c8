using System.Linq;
using System.Reflection;
using Analytics;
using UnityEngine;
using Xunit;

public class FlowTests
{
	/// <summary>A save whose tutorial was played, by a player named Ana.</summary>
	internal static string PlayedSave()
	{
		return Play.Save("int Tut 1\nstring kPl_Nm Ana");
	}

	static string[] Events(string name)
	{
		return AnalyticsService.events.Where(e => e.name == name).Select(e => string.Join(" ", e.values)).ToArray();
	}

	[Fact]
	public void SplashOpensTheMenuAndPlaySwitchesThroughLoadingToGameplay()
	{
		Play play = new Play();
		using (play) {
			Assert.Contains("scene MainMenu", play.Run("frames 5", "show"));
			Assert.Contains("scene Loading", play.Run("click buttPlay", "show"));
			Assert.Contains("scene Gameplay", play.Run("frames 10", "show"));
			Assert.Equal(new[] { "MainMenu", "Loading", "Gameplay" }, Events("SwitchScene"));
			FieldInfo current = typeof(ScenesManager).GetField("currentScene", BindingFlags.NonPublic | BindingFlags.Instance);
			Assert.Equal(3, current.GetValue(ScenesManager.getInstance()));
			Assert.NotNull(GameObject.Find("TrackerPersist"));
			Assert.DoesNotContain("Entro al Destroy de TrackerPersist", play.Printed);
		}
		Assert.Contains("Log PlayCount:0\nEntro al Destroy de TrackerPersist", play.Printed);
	}

	[Fact]
	public void SettingsNameAndCameraSurviveARestart()
	{
		string prefs = PlayedSave();
		using (Play play = new Play(prefs)) {
			play.Run("frames 5", "click buttConfig", "frames 40", "click buttSound", "frames 40");
			play.Run("click buttPlay", "frames 60", "click Level0", "click buttLvl0Easy", "frames 60", "type Bea", "frames 10",
				"key KeypadEnter on", "frames 2", "key KeypadEnter off", "frames 20", "click bttnCam", "frames 10");
			Assert.Equal("Bea", MemoryManager.getPlayerName());
		}
		using (Play play = new Play(prefs)) {
			play.Run("frames 5");
			Assert.False(Configuration.soundEnabled);
			Assert.Equal("Bea", MemoryManager.getPlayerName());
			Assert.Equal(1, MemoryManager.getPlayerPreferredCam());
			Assert.Contains("pane LevelPane", play.Run("click buttPlay", "frames 60", "show"));
		}
	}

	[Fact]
	public void EveryTrackerCallReachesTheServiceWithItsValues()
	{
		using (Play play = new Play()) {
			string printed = play.Run("frames 5", "click buttInfo", "frames 30", "click buttBack", "frames 30",
				"click buttConfig", "frames 40", "click buttSound", "frames 40", "click buttPlay", "frames 10");
			Assert.Equal(new[] { "InfoView", "SoundStatus", "TutorialView" }, AnalyticsService.events.Select(e => e.name).Where(n => n != "SwitchScene"));
			Assert.Equal(new[] { "False" }, Events("SoundStatus"));
			string user = PlayerPrefs.GetString("kUser_ID");
			Assert.Equal(36, user.Length);
			Assert.All(AnalyticsService.events, e => Assert.Equal(user, e.userId));
			Assert.Contains("analytics: SoundStatus user=" + user + " False", printed);
		}
	}

	[Fact]
	public void FpsCounterShowsFramesPerSecondAfterEachHalfSecond()
	{
		using (Play play = new Play()) {
			play.Run("frames 5", "click buttPlay", "frames 5");
			Assert.Contains("text FPS: \n", play.Run("frames 10", "show"));
			Assert.Contains("text FPS: 50.00\n", play.Run("frames 25", "show"));
		}
	}

	[Fact]
	public void UserIdIsMadeOnceAndReusedAfterARestart()
	{
		string prefs, user;
		using (Play play = new Play()) {
			play.Run("frames 5", "click buttInfo", "frames 5");
			prefs = play.prefs;
			user = AnalyticsService.events.Last().userId;
		}
		using (Play play = new Play(prefs)) {
			play.Run("frames 5", "click buttPlay", "frames 10");
			Assert.Equal(user, PlayerPrefs.GetString("kUser_ID"));
			Assert.All(AnalyticsService.events, e => Assert.Equal(user, e.userId));
			Assert.Empty(Events("InfoView"));
		}
	}

	[Fact]
	public void RunsAreCountedAndTheCountIsLoggedOnceAtQuit()
	{
		string prefs = PlayedSave();
		Play play = new Play(prefs);
		using (play) {
			string printed = play.Run("frames 5", "click buttPlay", "frames 60", "click Level0", "click buttLvl0Easy", "frames 60", "key KeypadEnter on", "frames 2", "key KeypadEnter off", "frames 50");
			Assert.Contains("Ahora PlayCount es:1", printed);
			Assert.Empty(Events("PlayAgainCounter"));
		}
		Assert.Equal(new[] { "1" }, Events("PlayAgainCounter"));
		Assert.Contains("Log PlayCount:1\nEntro al Destroy de TrackerPersist", play.Printed);
		using (Play again = new Play(prefs)) {
			again.Run("frames 5");
			Assert.Equal(0, PlayerPrefs.GetInt("L_playCount"));
			Assert.Empty(Events("PlayAgainCounter"));
		}
	}
}
