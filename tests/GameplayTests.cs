/*
 * Plays real runs of the game through Play and checks movement, scoring, items, hazards, camera
 * and difficulty. Start writes a prefs file and passes the menu into a level, and play.Go then
 * begins the run. Steer, Collect, Lasts and Fall feed input a frame at a time and read state back
 * from the game's singletons, so frame counts in the asserts are counts of these calls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Prefs file text, one "type key value" per line; Hard extends Named with Lvl and Diff set to
	/// 2.
	/// </summary>
	const string Named = "int Tut 1\nstring kPl_Nm Ann\n";
	const string Hard = Named + "int Lvl 2\nint Diff 2\n";

	static Play Start(string prefs = Named, string level = "buttLvl0Easy")
	{
		Play play = new Play(Play.Save(prefs));
		foreach (string key in new[] { "Left", "Right", "Up", "Down" }) Type("key " + key + "Arrow off");
		// level[7] is the level digit: for buttLvl0Easy it is '0', so the clicks are Level0 and
		// then buttLvl0Easy.
		play.Run("frames 60", "click buttPlay", "frames 20", "click Level" + level[7], "click " + level, "frames 200");
		return play;
	}

	// Frame by frame the commands go to the game's command reader itself: Play.Run would copy all output each time.
	static void Type(params string[] commands) { foreach (string c in commands) Program.Run(c); }
	static Vector3 Me() { return PlayerController.instance.transform.position; }
	static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
	static bool On(string name) { return GameObject.Find(name) != null; }
	static int Item() { return ItemsController.instance.getCurrentItem(); }

	// One frame of a player aiming at a reachable platform, near the given target if any, and into the target when it is close.
	static void Steer(Vector3? aim = null)
	{
		Vector3 me = Me();
		float best = 1e9f, dx = 0, dz = 0;
		foreach (var (p, way, ez) in Steering.Reachable()) {
			Vector3 pos = p.transform.position;
			// Each reachable platform scores |ez| + 0.3·|ex|, plus, with an aim, its x distance to
			// the aim, with ex nudged toward the aim by at most 2.5; e.g. with no aim, (way 1, ez
			// 3) scores 3.3 and beats (0, 5) at 5.
			float ex = way, score = 0;
			if (aim != null) { ex += Mathf.Clamp(aim.Value.x - pos.x, -2.5f, 2.5f); score = Math.Abs(pos.x - aim.Value.x); }
			score += Math.Abs(ez) + Math.Abs(ex) * 0.3f;
			if (score < best) { best = score; dx = ex; dz = ez; }
		}
		// Within 5 in z of the target the platform choice is dropped and x heads straight at it.
		if (aim != null && aim.Value.z - me.z < 5) dx = aim.Value.x - me.x;
		Steering.Hold(dx, dz);
	}

	/// <summary>
	/// Aims at the crate only while it is on screen and less than 40 ahead; otherwise Steer gets
	/// null and just hops platforms.
	/// </summary>
	static Vector3? Crate() { return Find<Create>().isCreateOnScreen() ? Ahead(Find<Create>(), 40) : null; }

	// Plays (restarting after each end) until a crate gives the item; false when it doesn't come in time.
	static bool Collect(Play play, int item, int runs = 8)
	{
		for (int i = 0; i < 20000 && runs > 0; i++) {
			if (!Level.instance.isPlaying()) {
				runs--;
				// Resetting i gives every run its own 20000 frames, while runs counts down the
				// restarts left.
				i = 0;
				Type("key LeftArrow off", "key RightArrow off", "frames 150", "click bttnRestart", "frames 50");
				play.Go();
			}
			int before = Item();
			Steer(Crate());
			// Only a change into the item counts, so an item already held doesn't end the search.
			if (Item() == item && before != item) return true;
		}
		return false;
	}

	static int Points() { return Level.instance.getPoints(); }
	static float Speed() { return PlayerController.instance.getSpeed(); }
	static bool Anim(string clip) { return GameObject.Find("monster").animation.IsPlaying(clip); }

	// Steers on while the item lasts and returns for how many frames.
	static int Lasts(int item, Func<Vector3?> aim = null)
	{
		int n = 0;
		// Capped at 1000 frames, so an item that never ends still returns.
		for (; Item() == item && n < 1000; n++) Steer(aim == null ? null : aim());
		return n;
	}

	static Vector3? Ahead(Component o, float range = 60)
	{
		Vector3 pos = o.transform.position;
		// From 1 behind the player to range ahead; anything outside gives null, so Steer ignores
		// the object.
		return pos.z > Me().z - 1 && pos.z < Me().z + range ? pos : (Vector3?)null;
	}

	static void Fall() { Type("key LeftArrow on"); for (int i = 0; i < 500 && Level.instance.isPlaying(); i++) Type("frames 1"); Type("key LeftArrow off"); }

	[Fact]
	public void ARunStartsOnEnterJumpsFromPlatformToPlatformScoresMetresAndClimbsInDifficulty()
	{
		using (Play play = Start()) {
			string shown = play.Run("show");
			Assert.Contains("level state 0 points 0 distance 0.0", shown);
			Assert.Contains("button buttStart", shown);
			play.Go();
			Assert.Equal(STATE.PLAYING, Level.instance.getState());
			int landings = 0;
			float low = 0;
			for (int i = 0; i < 6000 && Level.instance.getInLevelDiff() < 2; i++) {
				Steer();
				// At frame 300 the points still equal the metres, one point per metre.
				if (i == 300) Assert.Equal(Level.instance.getDistanceInMts(), Points());
				// Counts grounded frames, not landings; the range scales with distance, e.g. a
				// distance of 1600 allows 100 to 200.
				if (PlayerController.instance.isGrounded()) landings++;
				low = Math.Min(low, Me().y);
			}
			float d = Level.instance.getDistance();
			Assert.Equal(2, Level.instance.getInLevelDiff());
			Assert.Equal(STATE.PLAYING, Level.instance.getState());
			Assert.InRange(low, -2, 0);
			Assert.InRange(landings, d / 16, d / 8);
			// Metres are half the distance, truncated: 401.7 gives 200.
			Assert.Equal((int)(d / 2), Level.instance.getDistanceInMts());
			Assert.True(Points() > d / 2);
			foreach (PlatformScript p in UnityEngine.Object.FindObjectsOfType(typeof(PlatformScript)))
				Assert.InRange(p.transform.position.z, d - 15, d + 150);
			Assert.NotEqual(0, GameObject.Find("backgroundConeFront").GetComponent<MeshRenderer>().material.mainTextureOffset.x);
			Assert.Contains("level state 1 points " + Points(), play.Run("show"));
		}
	}

	[Fact]
	public void ASecondRunInOneProgramLaysItsRandomColumnsOnItsOwnPlatforms()
	{
		using (Play play = Start()) {
			Level.instance.diffDistanceSetter = 15;
			play.Go();
			Fall();
			play.Run("frames 200", "click bttnMenu", "frames 200", "click buttPlay", "frames 20", "click Level0", "click buttLvl0Easy", "frames 200");
			play.Go();
			int columns = 3;
			for (int i = 0; i < 400 && columns == 3 && Level.instance.isPlaying(); i++) {
				for (int f = 0; f < 50; f++) Steer();
				int at = play.Printed.LastIndexOf("Columnas:");
				// Reads the digit just after the last "Columnas:" in the output, 9 characters on;
				// "Columnas:4" gives 4.
				if (at >= 0) columns = play.Printed[at + 9] - '0';
			}
			Assert.NotEqual(3, columns);
			Assert.Equal(columns, PlatformsController.instance.columnsOfPlatforms);
			Assert.DoesNotContain("ERROR", play.Printed);
		}
	}

	[Fact]
	public void TiltAndArrowKeysSteerSidewaysSpeedUpAndBrake()
	{
		using (Play play = Start()) {
			play.Run("tilt 0 0 -0.5", "click buttStart", "frames 10");
			Assert.Equal(9, Speed());
			float x = Me().x;
			play.Run("tilt 0 -0.5 -0.5", "frames 10");
			// Tilting y to -0.5 moves the player 2.21 right in 10 frames; the left arrow then
			// moves 3.40 back, ending 1.19 left of the start.
			Assert.Equal(x + 2.21f, Me().x, 2);
			play.Run("tilt 0 0 -0.5", "key LeftArrow on", "frames 10", "key LeftArrow off");
			Assert.Equal(x - 1.19f, Me().x, 2);
			play.Run("tilt 0 0 -0.75", "frames 50");
			Assert.Equal(13, Speed(), 2);
			play.Run("tilt 0 0 -0.5", "key DownArrow on", "frames 10");
			Assert.True(Anim("break"));
			play.Run("frames 40", "key DownArrow off");
			Assert.Equal(9, Speed(), 2);
			play.Run("key UpArrow on", "frames 100");
			// The down arrow brakes back to 9, and the up arrow reaches 17 in 100 frames.
			Assert.Equal(17, Speed(), 2);
		}
		using (Play play = Start(Hard + "int spe 1\n", "buttLvl0Hard")) {
			play.Go();
			play.Run("frames 10", "key UpArrow on", "frames 100");
			Assert.True(Speed() > 20);
		}
	}

	[Fact]
	public void CratesGiveItemsForTheirTimeWithTheirIconFireFliesForFivePointsAMetreAndUnlocksCharFourMoonJumpsHigherBubbleShowsItsField()
	{
		using (Play play = Start()) {
			Assert.True(Collect(play, 2));
			Assert.True(On("itemFire") && !On("itemBubble") && !On("itemMoon"));
			int points = Points(), metres = Level.instance.getDistanceInMts();
			Type("frames 100");
			// 100 frames into the fire item the player flies at height 4, compared as a whole
			// number.
			Assert.Equal(4, Me().y, 0);
			Assert.True(PlayerController.instance.isFireball() && Anim("fireball"));
			Assert.Equal(5 * (Level.instance.getDistanceInMts() - metres), Points() - points);
			Assert.True(MemoryManager.instance.isCharLocked(4));
			Assert.InRange(Lasts(2), 495, 505);
			// Character 4 stays locked while fire lasts and unlocks when it ends, about 500 frames
			// later; the item pane then closes within 15 frames.
			Assert.False(MemoryManager.instance.isCharLocked(4));
			Assert.True(On("itemPane"));
			Type("frames 15");
			Assert.False(On("itemPane"));

			Assert.True(Collect(play, 3));
			Assert.True(On("itemMoon") && !On("itemFire"));
			float high = 0;
			// The lambda tracks the highest y while the moon lasts about 150 frames, and it
			// returns null so Steer has no aim.
			Assert.InRange(Lasts(3, () => { high = Math.Max(high, Me().y); return null; }), 148, 152);
			Assert.InRange(high, 5, 8);

			Assert.True(Collect(play, 1));
			Assert.True(On("itemBubble") && On("field") && On("shine"));
			Assert.InRange(Lasts(1), 495, 505);
			Assert.False(On("field"));
		}
	}

	[Fact]
	public void OnHardABombHitEndsTheRunWithBloodThroughDyingToGameOver()
	{
		using (Play play = Start(Hard, "buttLvl0Hard")) {
			for (int run = 0; run < 10 && !On("bloodPane"); run++) {
				if (run > 0) play.Run("frames 150", "click bttnRestart", "frames 50");
				play.Go();
				for (int i = 0; i < 5000 && Level.instance.isPlaying(); i++) Steer(Ahead(Find<Bomb>()));
			}
			Assert.Equal(STATE.DYING, Level.instance.getState());
			Assert.True(On("bloodPane") && Me().y > -2);
			// The bomb ended the run: it has been moved far behind, the meteor is not near, and
			// the player did not fall (y above -2).
			Assert.True(Find<Bomb>().transform.position.z < -1000 && (Find<Meteoro>().transform.position - Me()).magnitude > 3);
			play.Run("frames 100");
			Assert.Equal(STATE.END, Level.instance.getState());
			Assert.Contains("label lblPopUpPoints: " + Points(), play.Run("frames 100", "show"));
		}
	}

	[Fact]
	public void TheCamButtonCyclesFromTheSavedCameraWithItsLabelAndFollowDistanceAndSavesTheChoice()
	{
		string prefs;
		using (Play play = Start(Named + "int Cam 2\n")) {
			play.Go();
			foreach (string cam in new[] { "Far 16", "Near 7", "Middle 11" }) {
				// The saved Cam 2 starts on Far, with the camera 16 behind; each click moves on to
				// Near (7), then Middle (11).
				if (!cam.StartsWith("Far")) play.Run("click bttnCam");
				string[] c = cam.Split(' ');
				Assert.Contains("button bttnCam \"" + c[0] + "\"", play.Run("frames 60", "show"));
				Assert.Equal(-int.Parse(c[1]), At("Main Camera").z - Me().z, 3);
			}
			prefs = play.prefs;
		}
		// After the program ends on Middle, the file holds Cam 1, tab-separated as
		// PlayerPrefs.Save writes it.
		Assert.Contains("int\tCam\t1", File.ReadAllText(prefs));
	}

	[Fact]
	public void ABubbleBouncesAFallBackFromTheRescueZoneOnceWithoutItTheFallEndsTheRun()
	{
		using (Play play = Start()) {
			Assert.True(Collect(play, 1));
			Type("key LeftArrow on");
			// Holds left until the player drops below -3, off the platforms.
			for (int i = 0; i < 200 && Me().y > -3; i++) Type("frames 1");
			Type("frames 20");
			// The bubble has bounced the player back above -1 in a backflip, with the item still
			// held; 25 frames later the item is gone (-1), so the still-held key makes the next
			// fall end the run between -17 and -14.
			Assert.True(Me().y > -1 && Level.instance.isPlaying() && Anim("backflip"));
			Assert.Equal(1, Item());
			Type("frames 25");
			Assert.Equal(-1, Item());
			for (int i = 0; i < 200 && Level.instance.isPlaying(); i++) Type("frames 1");
			Assert.Equal(STATE.DYING, Level.instance.getState());
			Assert.InRange(Me().y, -17, -14);
		}
	}

	[Fact]
	public void EachDifficultyStartsItsInLevelRangeAndPaceWithItsPlatformSizeAndOnlyHardPlatformsFallOnTheFirstLanding()
	{
		// Each entry gives the digit and suffix, the start speed and the platform x scale;
		// "1Normal 12 1.3" clicks buttLvl0Normal and expects in-level difficulty 1, speed 12 and
		// platforms 1.3 wide.
		foreach (string diff in new[] { "0Easy 9 1.5", "1Normal 12 1.3", "2Hard 15 1.15" }) {
			string[] d = diff.Split(' ');
			using (Play play = Start(Hard, "buttLvl0" + d[0].Substring(1))) {
				Assert.Equal(d[0][0] - '0', Level.instance.getInLevelDiff());
				play.Go();
				Assert.Equal(float.Parse(d[1]), Speed());
				PlatformScript landed = null;
				for (int i = 0; i < 300 && landed == null; i++) {
					Steer();
					if (PlayerController.instance.isGrounded() && Me().z > 5)
						landed = UnityEngine.Object.FindObjectsOfType(typeof(PlatformScript)).Cast<PlatformScript>().OrderBy(p => (p.transform.position - Me()).magnitude).First();
				}
				Assert.Equal(float.Parse(d[2]), landed.transform.localScale.x, 3);
				float y = landed.transform.position.y;
				Type("frames 20");
				Assert.Equal(d[0][0] == '2', landed.transform.position.y < y - 0.5f);
			}
		}
	}

	[Fact]
	public void OnHardABubbleTakesAMeteorHitAndTheRunGoesOn()
	{
		using (Play play = Start(Hard, "buttLvl0Hard")) {
			bool shielded = false;
			for (int n = 0; n < 10 && !shielded; n++) {
				Assert.True(Collect(play, 1, 40));
				Meteoro meteor = Find<Meteoro>();
				meteor.showMeteor();
				// Places a meteor 40 ahead on the player's x, so each try meets one.
				meteor.transform.position = new Vector3(Me().x, meteor.transform.position.y, Me().z + 40);
				float low = 0;
				int i = 0;
				for (; i < 500 && Item() == 1; i++) {
					Steer(Ahead(Find<Meteoro>(), 25));
					low = Math.Min(low, Me().y);
				}
				// A hit shows as the bubble ending early, under 490 of its roughly 500 frames,
				// with the player still up (y above -3) and the meteor within 6.
				shielded = i < 490 && low > -3 && (Find<Meteoro>().transform.position - Me()).magnitude < 6;
			}
			Assert.True(shielded);
			Assert.True(Level.instance.isPlaying());
			Assert.False(On("bloodPane"));
		}
	}
}
