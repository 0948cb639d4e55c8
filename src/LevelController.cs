/*
 * Drives a run through the tutorial, idle, playing, dying and end states held in Level, and runs
 * the timed color quests. Update dispatches on Level's state each frame, and the setState methods
 * switch states and reset or notify the other controllers. During play a quest is queued, then
 * started once its wait timer and the item rules allow. It counts down with shrinking points and
 * ends when a platform touch reported through onPlatformColorTrigger and onPlayerTouchPlatform
 * hits or misses the quest color, or when time runs out. Combo, error count and best combo feed
 * scoring, voice lines and world unlocks.
 */
using UnityEngine;
[System.Serializable]
public class LevelController : MonoBehaviour
{
	private PlayerController player;
	private PlatformsController platformsController;
	[System.NonSerialized]
	public static LevelController instance;
	public int MIN_WAIT_TIME_TO_QUEST = 4;
	public int MAX_WAIT_TIME_TO_QUEST = 10;
	public int QUEST_TIME = 10;
	[System.NonSerialized]
	public static int POINTS_MULTIPLIER = 50;
	private int questColor = -1;
	private int[] questAvailableColors;
	[System.NonSerialized]
	private static bool onColorQuest = false;
	/// <summary>
	/// Result of the last platform color trigger, kept until the next trigger call and read by
	/// onPlayerTouchPlatform.
	/// </summary>
	private int centerTouch = (int)Touches.normal;
	private float nextColorQuestTimer = 0f;
	private float onColorQuestTimer = 0;
	private float colorQuestStartTimer = 0;
	private int colorQuestPoints = 0;
	private int colorQuestPointsLeft = 0;
	private int combo = 0;
	private int errors = 0;
	private int maxComboAchived = 0;
	private bool checkCharUnlock = false;
	public virtual void  Awake ()
	{
		platformsController = (PlatformsController)this.GetComponent(typeof(PlatformsController));
		instance = this;
		// The quest palette is the three colors starting at PlatformScript.MIN_COLOR.
		questAvailableColors = new int[3];
		questAvailableColors[0] = PlatformScript.MIN_COLOR;
		questAvailableColors[1] = PlatformScript.MIN_COLOR + 1;
		questAvailableColors[2] = PlatformScript.MIN_COLOR + 2;
		MemoryManager.logCharacterSelected();
	}
	public virtual void  OnDestroy ()
	{
		player = null;
		platformsController = null;
		Configuration.instance.OnDestroy();
	}
	public virtual void  Start ()
	{
		player = PlayerController.instance;
		if (Configuration.instance.onTutorial)
		{
			setStateTutorial();
		}
		else
		{
			setStateIdle();
			// Only non-tutorial runs watch for the purple character unlock, and only while it is
			// still locked.
			checkCharUnlock = MemoryManager.instance.isCharLocked(CHAR_SLUG.PURPLE);
		}
	}
	public virtual void  Update ()
	{
		int state = Level.instance.getState();
		if (state == STATE.TUTORIAL)
		{
			updateTutorial();
		}
		else
		{
			if (state == STATE.IDLE)
			{
				updateIdle();
			}
			else
			{
				if (state == STATE.PLAYING)
				{
					updatePlaying();
				}
				else
				{
					if (state == STATE.DYING)
					{
						updateDying();
					}
					else
					{
						if (state == STATE.END)
						{
							updateGameOver();
						}
						else
						{
							if (state == STATE.PAUSE)
							{
								updatePause();
							}
						}
					}
				}
			}
		}
	}
	private void  prepareLevel ()
	{
		Level.instance.restartLevel();
		ItemsController.instance.restartItems();
		AudioLevel.instance.reset();
		BackgroundUpdate.restartBackgroud();
		((ItemsController)transform.GetComponent(typeof(ItemsController))).restartItems();
		((ObstaclesController)transform.GetComponent(typeof(ObstaclesController))).restartObstacles();
		combo = 1;
		maxComboAchived = 0;
		questColor = (-1);
		onColorQuest = false;
		// A very long wait keeps quests from starting until setStatePlaying queues one.
		nextColorQuestTimer = 100000;
		platformsController.restartLevel();
	}
	private void  setStateTutorial ()
	{
		TutorialManager.instance.startTutorial();
		GUIManager.instance.setTutorialScreen();
		Level.instance.setState(STATE.TUTORIAL);
		prepareLevel();
		player.setIdle();
	}
	private void  setStateIdle ()
	{
		PlayerAnimations.instance.resumeAnimations();
		GUIManager.instance.StartCoroutine(GUIManager.instance.setStartScreen());
		Level.instance.setState(STATE.IDLE);
		prepareLevel();
		player.setIdle();
		Level.instance.setState(STATE.IDLE);
	}
	private void  setStatePlaying ()
	{
		PlayerAnimations.instance.resumeAnimations();
		// This is checked before the state changes, so resuming from pause does not count as a new
		// play.
		if (Level.instance.isIdle())
		{
			MemoryManager.increasePlayCounter();
		}
		Level.instance.setState(STATE.PLAYING);
		GUIManager.instance.setPlayingScreen();
		player.startJumping(true);
		// A quest already running is kept rather than requeued, as when resuming from pause.
		if (!(onColorQuest))
		{
			putQuestOnQuery();
		}
	}
	public virtual void  setStateDying (int deadCause)
	{
		PlayerAnimations.instance.resumeAnimations();
		if (Configuration.instance.onTutorial)
		{
			// In the tutorial the player dies, but the level state is not changed and no score is
			// saved.
			TutorialManager.instance.StartCoroutine(TutorialManager.instance.tutorialFall());
			player.StartCoroutine(player.setDying(deadCause));
			if (onColorQuest)
			{
				colorQuestFailOnDead(deadCause);
			}
		}
		else
		{
			Level.instance.setState(STATE.DYING);
			player.StartCoroutine(player.setDying(deadCause));
			if (deadCause == (int)DeathCause.explode)
			{
				GUIManager.instance.showBlood();
			}
			if (onColorQuest)
			{
				colorQuestFailOnDead(deadCause);
			}
			int currentPoints = Level.instance.getPoints();
			// The record is judged before saveGameplayResult stores this run, so it compares
			// against the previous best.
			bool record = currentPoints > Level.MIN_RECORD && currentPoints > MemoryManager.recordPointsValue(0, Configuration.instance.getLevelDiff());
			GUIManager.instance.StartCoroutine(GUIManager.instance.setDying(record));
			MemoryManager.saveGameplayResult(Level.instance.getPoints(), Configuration.instance.getLevelDiff());
			Tracker.instance.LogScore((GameDiff)Configuration.instance.getLevelDiff(), currentPoints);
		}
	}
	public virtual void  setGameOver ()
	{
		Level.instance.setState(STATE.END);
		checkLevelUnlocked();
	}
	public virtual void  setStatePause ()
	{
		if (Level.instance.isPlaying())
		{
			Level.instance.setState(STATE.PAUSE);
			GUIManager.instance.pauseScreen();
			PlayerAnimations.instance.pauseAnimations();
		}
	}
	private void  updateIdle ()
	{
		// Play starts only when the player is grounded and Enter or Return is held.
		if (player.isGrounded() && (Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Return)))
		{
			setStatePlaying();
		}
	}
	private void  updatePlaying ()
	{
		Level.instance.updateDistance(player.getDistanceZ(), !(isOnColorQuest()), PlayerController.instance.isFireball());
		if (Level.instance.isRecord())
		{
			GUIManager.instance.newRecord();
			AudioLevel.instance.playNewRecord();
		}
		updateColorQuest();
		// The purple unlock fires once, on the first frame that points exceed the condition.
		if (checkCharUnlock && Level.instance.getPoints() > Configuration.char_purple_condition)
		{
			checkCharUnlock = false;
			GUIManager.instance.StartCoroutine(GUIManager.instance.unlockChar(CHAR_SLUG.PURPLE));
		}
	}
	private void  updateDying ()
	{
		if (player.isDead())
		{
			setGameOver();
		}
	}
	private void  updateGameOver ()
	{
	}
	private void  updatePause ()
	{
	}
	public virtual void  onPlatformColorTrigger (int color)
	{
		if (onColorQuest)
		{
			if (color == questColor)
			{
				centerTouch = (int)Touches.rightColor;
			}
			else
			{
				// Color 0 counts as a plain platform and is never a wrong color.
				if (color != 0)
				{
					centerTouch = (int)Touches.wrongColor;
				}
				else
				{
					centerTouch = (int)Touches.normal;
				}
			}
		}
		else
		{
			centerTouch = (int)Touches.normal;
		}
	}
	/// <summary>
	/// Returns false when the touch settled a quest as a hit or a miss, and true otherwise.
	/// </summary>
	public virtual bool onPlayerTouchPlatform ()
	{
		bool ret = true;
		if (onColorQuest)
		{
			if (centerTouch == (int)Touches.rightColor)
			{
				colorQuestSuccess();
				ret = false;
			}
			else
			{
				if (centerTouch == (int)Touches.wrongColor)
				{
					colorQuestError();
					ret = false;
				}
			}
		}
		return ret;
	}
	public static bool isOnColorQuest ()
	{
		return onColorQuest;
	}
	private void  putQuestOnQuery ()
	{
		onColorQuest = false;
		if (!(Configuration.instance.onTutorial))
		{
			// While a combo is running the next quest waits MIN_WAIT_TIME_TO_QUEST. Otherwise the
			// integer Random.Range gives 8 to 11 seconds with the default max of 10.
			if (combo > 1)
			{
				nextColorQuestTimer = MIN_WAIT_TIME_TO_QUEST;
			}
			else
			{
				nextColorQuestTimer = Random.Range(MAX_WAIT_TIME_TO_QUEST - 2, MAX_WAIT_TIME_TO_QUEST + 2);
			}
		}
	}
	public virtual void  colorQuestStart ()
	{
		onColorQuest = true;
		// The integer max is exclusive, so colors run from MIN_COLOR to MAX_COLOR - 2.
		questColor = Random.Range(PlatformScript.MIN_COLOR, PlatformScript.MAX_COLOR - 1);
		// The quest is worth POINTS_MULTIPLIER times a factor drawn from 1 up to, but not
		// including, the in-level difficulty.
		colorQuestPoints = POINTS_MULTIPLIER * Random.Range(1, Level.instance.getInLevelDiff());
		colorQuestPointsLeft = colorQuestPoints;
		PlatformsController.instance.setToColorQuest();
		GUIManager.instance.colorQuestStart(colorQuestPointsLeft, combo);
		colorQuestStartTimer = 0;
		errors = 0;
		onColorQuestTimer = QUEST_TIME;
		AudioLevel.instance.playShowTimer();
	}
	public virtual void  updateColorQuest ()
	{
		if (onColorQuest)
		{
			// For the first 0.5 s only the show-timer sound plays; the timer clip and the
			// countdown start after that.
			if (!(colorQuestStartTimer >= 0.5f))
			{
				colorQuestStartTimer += Time.deltaTime;
				if (colorQuestStartTimer > 0.5f)
				{
					AudioLevel.instance.playTimmer();
				}
			}
			else
			{
				// The countdown pauses while items disallow quests, for example while fire is
				// active.
				if (ItemsController.instance.isColorQuestAllowed())
				{
					onColorQuestTimer -= Time.deltaTime;
					// Points shrink with the time left and are raised to the next higher multiple
					// of 10. With 150 points and 7.3 s left, 109.5 becomes 109, then 109 - (9 -
					// 10) = 110.
					colorQuestPointsLeft = (int)((onColorQuestTimer * colorQuestPoints / QUEST_TIME));
					colorQuestPointsLeft -= (colorQuestPointsLeft % 10) - 10;
					// The quest times out at 0.1 s remaining, not at zero.
					if (!(onColorQuestTimer > 0.1f))
					{
						colorQuestPointsLeft = 0;
						colorQuestTimeOut();
					}
				}
			}
		}
		else
		{
			nextColorQuestTimer -= Time.deltaTime;
			// A quest that is due still waits while items disallow quests.
			if (nextColorQuestTimer <= 0 && ItemsController.instance.isColorQuestAllowed())
			{
				colorQuestStart();
			}
		}
	}
	public virtual int getQuestColor ()
	{
		return questColor;
	}
	public virtual int[] getQuestAvailableColors ()
	{
		return questAvailableColors;
	}
	public virtual int getColorQuestPoints ()
	{
		return colorQuestPointsLeft;
	}
	public virtual float getColorQuestTimer ()
	{
		return onColorQuestTimer;
	}
	private void  colorQuestTimeOut ()
	{
		AudioLevel.instance.playTimeOut();
		AudioLevel.instance.stopTimmer();
		GUIManager.instance.colorQuestTimeOut((combo > 1));
		player.loseRush();
		combo = 1;
		questColor = -1;
		putQuestOnQuery();
		PlayerCameraFollow.instance.shake(0.8f);
		if (Configuration.instance.onTutorial)
		{
			TutorialManager.instance.StartCoroutine(TutorialManager.instance.tutorialCQTimeOut());
		}
	}
	private void  colorQuestFailOnDead (int deadCause)
	{
		AudioLevel.instance.stopTimmer();
		string msg = null;
		if (deadCause == (int)DeathCause.falling)
		{
			msg = Localization.instance.Get("gp_bye");
		}
		else
		{
			if (deadCause == (int)DeathCause.explode)
			{
				msg = Localization.instance.Get("gp_ouch");
			}
			else
			{
				msg = Localization.instance.Get("gp_oh");
			}
		}
		GUIManager.instance.colorQuestDied(msg);
	}
	private void  colorQuestError ()
	{
		// Each error costs levelDiff + 1 compass lengths. At difficulty 1 that is 2 × 1.8 = 3.6 s,
		// the same jump the timer clip takes.
		int secondsToJump = Configuration.instance.getLevelDiff() + 1;
		AudioLevel.instance.playWrong(secondsToJump);
		PlayerSounds.instance.playError();
		errors++;
		onColorQuestTimer -= secondsToJump * AudioLevel.COMPASS_TIME;
		// Errors never push the combo below 1.
		if (combo > 1)
		{
			combo--;
			player.decreaseRush();
			GUIManager.instance.colorQuestUpdateCombo(combo);
		}
		PlayerCameraFollow.instance.shake(0.3f);
		GUIManager.instance.showMessage(Localization.instance.Get("gp_wrong"), "[fbc520]", 1, false);
		if (Configuration.instance.onTutorial)
		{
			TutorialManager.instance.StartCoroutine(TutorialManager.instance.tutorialCQError());
		}
	}
	private void  colorQuestSuccess ()
	{
		// This uses the combo before the increment below, so 110 points at combo 2 give 220.
		int pointsTotal = colorQuestPointsLeft * combo;
		AudioLevel.instance.stopTimmer();
		AudioLevel.instance.playCoincidence();
		AudioLevel.instance.boost();
		player.addRush();
		PlatformScript.lastPlatformTouched.onCenterCoincidence();
		Level.instance.addPoints(pointsTotal);
		GUIManager.instance.colorQuestSuccess(colorQuestPointsLeft, combo);
		combo++;
		// The voice line is a laugh when under 2 s remained, otherwise great when there were no
		// errors and ok when there were.
		if (onColorQuestTimer < 2)
		{
			PlayerSounds.instance.playLaught();
		}
		else
		{
			if (errors == 0)
			{
				PlayerSounds.instance.playGreat();
			}
			else
			{
				PlayerSounds.instance.playOk();
			}
		}
		if (combo > maxComboAchived)
		{
			maxComboAchived = combo;
		}
		onColorQuest = false;
		// In the tutorial no next quest is queued here, and tutorialCQOk receives the points.
		if (Configuration.instance.onTutorial)
		{
			TutorialManager.instance.StartCoroutine(TutorialManager.instance.tutorialCQOk(pointsTotal));
		}
		else
		{
			putQuestOnQuery();
		}
	}
	public virtual void  changeCamera ()
	{
		Configuration.instance.changeGameCam();
		GUIManager.instance.changeCamName();
	}
	public virtual System.Collections.IEnumerator  restartGame ()
	{
		GUIManager.instance.tryAgain();
		// Waits 0.4 s after tryAgain before resetting the level.
		yield return new WaitForSeconds(0.4f);
		if (Configuration.instance.onTutorial)
		{
			setStateTutorial();
		}
		else
		{
			setStateIdle();
		}
	}
	public virtual void  checkLevelUnlocked ()
	{
		int lastWorldUnlocked = Configuration.instance.getLastWorldUnlocked();
		if (lastWorldUnlocked == 0)
		{
			// From world 0, the next world unlocks when world 0 is played on difficulty 0 with a
			// best combo of at least level_1_condition.
			if (Configuration.instance.getCurrentWorld() == 0 && Configuration.instance.getLevelDiff() == 0 && maxComboAchived >= Configuration.level_1_condition)
			{
				Configuration.instance.unlockNextWorld();
				GUIManager.instance.unlockLevel();
			}
		}
		else
		{
			if (lastWorldUnlocked == 1)
			{
				// From world 1, it needs a world below 2, difficulty 1 and at least
				// level_2_condition points, and it may also unlock the pink character.
				if (Configuration.instance.getCurrentWorld() < 2 && Configuration.instance.getLevelDiff() == 1 && Level.instance.getPoints() >= Configuration.level_2_condition)
				{
					Configuration.instance.unlockNextWorld();
					GUIManager.instance.unlockLevel();
					if (MemoryManager.instance.isCharLocked(CHAR_SLUG.PINK))
					{
						GUIManager.instance.StartCoroutine(GUIManager.instance.unlockChar(CHAR_SLUG.PINK));
					}
				}
			}
		}
	}
	public virtual void  tutorialStartJumping ()
	{
		player.jumpForTutorial();
	}
	public virtual void  updateTutorial ()
	{
		TutorialManager.instance.updateTutorial();
		Level.instance.updateTutoDistance(player.getDistanceZ());
		// The tutorial skips quest updates while paused.
		if (!(Level.instance.isPaused()))
		{
			updateColorQuest();
		}
	}
	public virtual void  Main (){}
}
