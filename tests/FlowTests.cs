/*
 * Drives the game through Play's text commands (frames, click, key, show) and checks the scene
 * flow from splash to gameplay, the analytics events with their user id, the FPS label and the run
 * counter. Each test reads Play's returned output, its Printed log and Events, whose entries hold
 * a name, a "user=" value and a value in that order. Where a check must run after Dispose, which
 * is when the quit messages and the PlayAgainCounter event appear, the Play variable is declared
 * outside the using.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests
{
	[Fact]
	public void SplashOpensTheMenuAndPlaySwitchesThroughLoadingToGameplay()
	{
		Play play = new Play();
		using (play) {
			Assert.Contains("scene MainMenu", play.Run("frames 5", "show"));
			Assert.Contains("scene Loading", play.Run("click buttPlay", "show"));
			Assert.Contains("scene Gameplay", play.Run("frames 10", "show"));
			Assert.Equal(new[] { "MainMenu", "Loading", "Gameplay" }, play.Events("SwitchScene").Select(e => e[2]));
			Assert.NotNull(GameObject.Find("TrackerPersist"));
			Assert.DoesNotContain("Entro al Destroy de TrackerPersist", play.Printed);
		}
		Assert.Contains("Log PlayCount:0\nEntro al Destroy de TrackerPersist", play.Printed);
	}

	[Fact]
	public void EveryTrackerCallReachesTheServiceWithItsValues()
	{
		using (Play play = new Play()) {
			string printed = play.Run("frames 5", "click buttInfo", "frames 30", "click buttBack", "frames 30",
				"click buttConfig", "frames 40", "click buttSound", "frames 40", "click buttPlay", "frames 10");
			// Info, the sound toggle and Play on a fresh prefs file each send one event, in click
			// order, once SwitchScene entries are left out.
			Assert.Equal(new[] { "InfoView", "SoundStatus", "TutorialView" }, play.Events().Select(e => e[0]).Where(n => n != "SwitchScene"));
			Assert.Equal("False", play.Events("SoundStatus").Single()[2]);
			string user = PlayerPrefs.GetString("kUser_ID");
			Assert.Equal(36, user.Length);
			Assert.All(play.Events(), e => Assert.Equal("user=" + user, e[1]));
			Assert.Contains("analytics: SoundStatus user=" + user + " False", printed);
		}
	}

	[Fact]
	public void FpsCounterShowsFramesPerSecondAfterEachHalfSecond()
	{
		using (Play play = new Play()) {
			play.Run("frames 5", "click buttPlay", "frames 5");
			Assert.Contains("text FPS: \n", play.Run("frames 10", "show"));
			// Empty after 10 frames; 25 more frames, half a second at the rate it reports, and the
			// label reads 50.00.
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
			user = play.Events().Last()[1];
		}
		using (Play play = new Play(prefs)) {
			play.Run("frames 5", "click buttPlay", "frames 10");
			Assert.Equal(user, "user=" + PlayerPrefs.GetString("kUser_ID"));
			Assert.All(play.Events(), e => Assert.Equal(user, e[1]));
			Assert.Empty(play.Events("InfoView"));
		}
	}

	[Fact]
	public void RunsAreCountedAndTheCountIsLoggedOnceAtQuit()
	{
		string prefs = Play.Save("int Tut 1\nstring kPl_Nm Ana");
		Play play = new Play(prefs);
		using (play) {
			string printed = play.Run("frames 5", "click buttPlay", "frames 60", "click Level0", "click buttLvl0Easy", "frames 60", "key KeypadEnter on", "frames 2", "key KeypadEnter off", "frames 50");
			Assert.Contains("Ahora PlayCount es:1", printed);
			Assert.Empty(play.Events("PlayAgainCounter"));
		}
		// The count of 1 goes out only at quit, and the next program start finds L_playCount back
		// at 0 with no new event.
		Assert.Equal("1", play.Events("PlayAgainCounter").Single()[2]);
		Assert.Contains("Log PlayCount:1\nEntro al Destroy de TrackerPersist", play.Printed);
		using (Play again = new Play(prefs)) {
			again.Run("frames 5");
			Assert.Equal(0, PlayerPrefs.GetInt("L_playCount"));
			Assert.Empty(again.Events("PlayAgainCounter"));
		}
	}
}
