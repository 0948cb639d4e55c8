/*
 * Drives the menu and gameplay scenes through a Play session using text commands such as frames
 * and click, then looks up scene objects by name to check the background cones, title, ranking
 * camera, characters and rotating objects. The helpers fetch transforms and materials by object
 * name and measure the angle in degrees between two directions. Each test disposes its Play at the
 * end of a using block.
 */
using System;
using UnityEngine;
using Xunit;

public class SceneHelperTests
{
	/// <summary>
	/// GameObject.Find returns null when no active object has the name, so a missing object makes T
	/// throw before any assertion runs.
	/// </summary>
	static Transform T(string name) { return GameObject.Find(name).transform; }
	static Material Mat(string name) { return T(name).renderer.material; }
	/// <summary>
	/// The dot product is capped at 1 because rounding can push two unit vectors just past it, and
	/// Acos of that is NaN; parallel directions give 0 and perpendicular ones give 90.
	/// </summary>
	static float Turn(Vector3 a, Vector3 b) { return (float)(Math.Acos(Math.Min(1, Vector3.Dot(a, b))) * 180 / Math.PI); }

	static Play Played()
	{
		// The saved prefs hold the three entries shown, and the ranking and level tests start from
		// this save instead of an empty one.
		return new Play(Play.Save("int Tut 1\nstring kPl_Nm Tester\nint Lvl 1"));
	}

	[Fact]
	public void MenuBackgroundSpinsAndScrollsTheTitleFacesTheCameraSparklesTurnAndTheIndicatorCycles()
	{
		using (Play play = new Play()) {
			play.Run("frames 5");
			Assert.Equal("txtr_CF_orange", Mat("backgroundConeFront").mainTexture.name);
			Assert.Equal("txtr_CB_orange", Mat("backgroundConeBack").mainTexture.name);
			Assert.Equal("txtr_CH_orange", Mat("backgroundConeHole").mainTexture.name);
			Assert.Equal(new Vector2(5, 10), Mat("backgroundConeBack").mainTextureScale);
			Assert.Equal(0.5f, Mat("backgroundConeFront").color.a, 3);
			Vector3 bgRight = T("MenuBackground").right, sparkles = T("CharParticles").forward;
			float scroll = Mat("backgroundConeBack").mainTextureOffset.y;
			play.Run("frames 10");
			// Over 10 frames the background turns 2 degrees with its right vector staying at z 0,
			// and the sparkles turn 9 degrees.
			Assert.Equal(2, Turn(bgRight, T("MenuBackground").right), 1);
			Assert.Equal(0, T("MenuBackground").right.z, 3);
			Assert.Equal(9, Turn(sparkles, T("CharParticles").forward), 1);
			// The back cone scrolls 0.014 in 10 frames and wraps at 1, and the front cone keeps
			// the same offset.
			Assert.Equal((scroll + 0.014f) % 1, Mat("backgroundConeBack").mainTextureOffset.y, 4);
			Assert.Equal(Mat("backgroundConeBack").mainTextureOffset, Mat("backgroundConeFront").mainTextureOffset);
			Vector3 toCam = (Camera.main.transform.position - T("Title").position).normalized;
			// A dot product above 0.999 allows the title to point at most about 2.6 degrees away
			// from the camera.
			Assert.True(Vector3.Dot(T("Title").forward, toCam) > 0.999f);
			play.Run("click buttInfo", "frames 1");
			UISprite indicator = (UISprite)GameObject.Find("menuIndicator").GetComponent(typeof(UISprite));
			string first = indicator.spriteName;
			// The sprite changes within 30 frames and is back to the first one 25 frames later,
			// which shows that it cycles.
			play.Run("frames 30");
			Assert.NotEqual(first, indicator.spriteName);
			play.Run("frames 25");
			Assert.Equal(first, indicator.spriteName);
		}
	}

	[Fact]
	public void RankingCameraStartsAtTheTopScrollsDownAndJumpsBackToTheTopBelowTheBottom()
	{
		using (Play play = new Play()) {
			play.Run("frames 5", "click buttRank", "frames 1");
			Transform cam = T("RankCamera");
			// The camera begins 0.002 below 1.
			Assert.Equal(1 - 0.002f, cam.position.y, 4);
			float low = 1, prev = cam.position.y;
			bool jumped = false;
			// The loop ends on the first frame where y rises, which is the jump, and low keeps the
			// last y before it; 1100 frames is the cap.
			for (int i = 0; i < 1100 && !jumped; i++) {
				play.Run("frames 1");
				jumped = cam.position.y > prev;
				if (!jumped) low = prev = cam.position.y;
			}
			Assert.True(jumped);
			Assert.Equal(1, cam.position.y, 4);
			// The camera goes down to about -1 before it returns to 1.
			Assert.InRange(low, -1, -0.99f);
		}
	}

	[Fact]
	public void RankingHidesTheTitleButKeepsTheCharacterWhileLevelsHideItAndBackShowsThemAgain()
	{
		using (Play play = Played()) {
			play.Run("frames 5", "click buttRank", "frames 2");
			// Find also misses inactive objects, so null covers both hidden and destroyed objects.
			Assert.True(GameObject.Find("Title") == null && GameObject.Find("CenterBack") == null);
			Assert.NotNull(GameObject.Find("MenuCharacter"));
			play.Run("click buttBack", "frames 2");
			Assert.True(GameObject.Find("Title") != null && GameObject.Find("CenterBack") != null);
			play.Run("click buttPlay", "frames 2");
			Assert.Null(GameObject.Find("MenuCharacter"));
			play.Run("click buttBack", "frames 2");
			Assert.NotNull(GameObject.Find("MenuCharacter"));
		}
	}

	[Fact]
	public void GameplayBackgroundTakesTheWorldsTexturesAndScrollsWithTheRunFollowingTheCameraAsTheFenceAndCrateTurn()
	{
		using (Play play = Played()) {
			play.Run("frames 5", "click buttPlay", "frames 2", "click Level1", "click buttLvl1Easy", "frames 100");
			Assert.Equal("txtr_CF_blue", Mat("backgroundConeFront").mainTexture.name);
			Assert.Equal("txtr_CB_blue", Mat("backgroundConeBack").mainTexture.name);
			Assert.Equal("txtr_CH_blue", Mat("backgroundConeHole").mainTexture.name);
			play.Go();
			play.Run("frames 150");
			float distance = Level.instance.getDistance();
			Assert.True(distance > 1);
			// The front offset is distance / 35 mod 10, so a distance of 70 gives 2.
			Assert.Equal(distance / 35 % 10, Mat("backgroundConeFront").mainTextureOffset.x, 2);
			// The fence offset tracks -0.1 times the elapsed time, within 0.003.
			Assert.InRange(Mat("Fence").mainTextureOffset.x + Time.time * 0.1f, 0, 0.003f);
			Assert.Equal(Mat("Fence").mainTextureOffset.x, Mat("Fence").mainTextureOffset.y);
			// The background camera stays within half a degree of the main camera, while still
			// being turned 5 to 90 degrees from world forward.
			Assert.InRange(Turn(T("Main Camera").forward, T("BackgroundCamera").forward), 0, 0.5f);
			Assert.InRange(Turn(Vector3.forward, T("BackgroundCamera").forward), 5, 90);
			Transform box = ((ObjectRotator)UnityEngine.Object.FindObjectOfType(typeof(ObjectRotator))).transform;
			Vector3 side = box.forward;
			play.Run("frames 10");
			// The crate turns 18 degrees in 10 frames.
			Assert.Equal(18, Turn(side, box.forward), 1);
			// Cruising at 9, the background keeps scale 1 and does not swing between 1 and 2.
			BackgroundUpdate background = (BackgroundUpdate)UnityEngine.Object.FindObjectOfType(typeof(BackgroundUpdate));
			for (int i = 0; i < 150; i++) { play.Run("frames 1"); Assert.Equal(1, background.fixedScale); }
		}
	}
}
