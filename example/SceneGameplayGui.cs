/*
 * Builds the Gameplay GUI under a GUI camera. One GUIManager object carries the manager and every
 * GUI script, and each script's panes, labels and sprites are made as children of that object.
 * Buttons send their messages either to the LevelController object made by the world builder or to
 * the GUI object itself. The blood sprites are counted from GUIBlood's own numberOfBloods, read
 * after that component is added.
 */
using UnityEngine;

public static partial class SceneBuilder
{
	/// <summary>The Gameplay GUI: GUIManager with its panes on the GUI camera, the buttons wired to the level and the GUI.</summary>
	static void BuildGameplayGui()
	{
		// The level object from BuildGameplayWorld is fetched by name, so the world has to be
		// built before this GUI.
		GameObject level = Named("LevelController");
		GameObject cam = Obj("GUI_camera");
		Add<Camera>(cam);
		UICamera uiCamera = Add<UICamera>(cam);

		GameObject gui = Obj("GUIManager", cam);
		GUIManager manager = Add<GUIManager>(gui);
		GUIName name = Add<GUIName>(gui);
		GUIGameButtons buttons = Add<GUIGameButtons>(gui);
		GUIScore score = Add<GUIScore>(gui);
		GUIGameOver gameOver = Add<GUIGameOver>(gui);
		GUINewRecord newRecord = Add<GUINewRecord>(gui);
		GUIColorQuest quest = Add<GUIColorQuest>(gui);
		GUIBlood blood = Add<GUIBlood>(gui);

		manager.paneCenterMessages = Obj("paneCenterMessages", gui);
		manager.lblMessage = Label("lblMessage", manager.paneCenterMessages);
		manager.mssgTweenColor = Add<TweenColor>(manager.lblMessage.gameObject);
		manager.lblMessageShadow = Label("lblMessageShadow", manager.paneCenterMessages);
		manager.unlockLevelPane = Obj("unlockLevelPane", gui);
		Label("lblUnlockLevel", manager.unlockLevelPane, "New world unlocked!");
		manager.unlockCharPane = Obj("unlockCharPane", gui);
		Label("lblUnlockChar", manager.unlockCharPane, "New character unlocked!");
		// Only the character-unlock pane starts inactive; the level-unlock pane is left as made.
		manager.unlockCharPane.SetActive(false);

		name.namePaneObj = Obj("namePane", gui);
		name.darkenSprite = Add<UISprite>(Obj("sprDarken", name.namePaneObj));
		name.uicamera = uiCamera;
		GameObject field = Obj("nameInput", name.namePaneObj);
		// One field has two receivers: a tap sends darkScreen to the GUI object, and the input
		// sends saveNamePlayer there too.
		UIButtonMessage tap = Add<UIButtonMessage>(field);
		tap.target = gui;
		tap.functionName = "darkScreen";
		UIInput input = Add<UIInput>(field);
		// The input's label and GUIName.nameLbl are one label, so typed text appears where GUIName
		// reads it.
		input.label = name.nameLbl = Label("lblName", field);
		input.eventReceiver = gui;
		input.functionName = "saveNamePlayer";
		name.tooltip = Label("lblNameTooltip", name.namePaneObj, "Type your name").gameObject;

		// Each button pane has a background that stays on, so NGUITools.SetActive on the pane leaves its buttons as they are.
		buttons.bigButtonsPaneObj = Obj("bigButtonsPane", gui);
		Add<UISprite>(Obj("bigButtonsBg", buttons.bigButtonsPaneObj));
		// Start and Resume both send setStatePlaying; GUIGameButtons chooses which of the two is
		// shown.
		Button("buttStart", buttons.bigButtonsPaneObj, level, "setStatePlaying", "Start");
		Button("buttResume", buttons.bigButtonsPaneObj, level, "setStatePlaying", "Resume");
		buttons.rgtButtonsPaneObj = Obj("rgtButtonsPane", gui);
		Add<UISprite>(Obj("rgtButtonsBg", buttons.rgtButtonsPaneObj));
		Button("bttnPause", buttons.rgtButtonsPaneObj, level, "setStatePause", "Pause");
		buttons.lftButtonsPaneObj = Obj("lftButtonsPane", gui);
		Add<UISprite>(Obj("lftButtonsBg", buttons.lftButtonsPaneObj));
		Button("bttnCam", buttons.lftButtonsPaneObj, level, "changeCamera");
		buttons.menuButtonsPaneObj = Obj("menuButtonsPane", gui);
		Button("bttnMenu", buttons.menuButtonsPaneObj, gui, "BackToMenu", "Menu");
		Button("bttnRestart", buttons.menuButtonsPaneObj, level, "restartGame", "Restart");
		// Unlike the other buttons, the sound button is given no target; its two icon sprites go
		// to ButtSoundEnabled.
		GameObject sound = Button("bttnSound", buttons.menuButtonsPaneObj, null, "toggleSound", "Sound");
		ButtSoundEnabled soundIcons = Add<ButtSoundEnabled>(sound);
		soundIcons.iconSound = Add<UISprite>(Obj("iconSound", sound)).gameObject;
		soundIcons.iconNoSound = Add<UISprite>(Obj("iconNoSound", sound)).gameObject;

		score.scorePaneObj = Obj("scorePane", gui);
		score.scoreLbl = Label("lblScore", score.scorePaneObj);
		score.newRecordObj = Label("lblScoreRecord", score.scorePaneObj, "New record!").gameObject;
		score.itemPaneObj = Obj("itemPane", gui);
		// The order bubble, fire, moon matters: GUIScore.showItem shows itemIcons[itemId - 1], so
		// item ids 1 to 3 map to these icons.
		score.itemIcons = new GameObject[] { Obj("itemBubble", score.itemPaneObj), Obj("itemFire", score.itemPaneObj), Obj("itemMoon", score.itemPaneObj) };
		foreach (GameObject icon in score.itemIcons) Add<UISprite>(icon);

		GameObject darkBack = Obj("darkBack", gui);
		Add<UISprite>(darkBack);
		Add<TweenColor>(darkBack);
		// A single dark backdrop is shared by the game-over and new-record scripts.
		gameOver.darkBack = newRecord.darkBack = darkBack;
		gameOver.gameOverPaneObj = Obj("gameOverPane", gui);
		Label("lblGameOver", gameOver.gameOverPaneObj, "Game over");
		gameOver.scoreLbl = Label("lblGameOverScore", gameOver.gameOverPaneObj);
		gameOver.scoreMaxLbl = Label("lblGameOverBest", gameOver.gameOverPaneObj);
		gameOver.recordName = Label("lblGameOverName", gameOver.gameOverPaneObj);
		Button("bttnMail", gameOver.gameOverPaneObj, gui, "shareGameOverMail", "Mail");
		newRecord.newRecordPaneObj = Obj("newRecordPane", gui);
		newRecord.scoreLbl = Label("lblRecordScore", newRecord.newRecordPaneObj);
		newRecord.newRecordLblBackObj = Label("lblNewRecordBack", newRecord.newRecordPaneObj, "New record!").gameObject;
		newRecord.newRecordLblFrontObj = Label("lblNewRecordFront", newRecord.newRecordPaneObj, "New record!").gameObject;

		GameObject popUp = Obj("popUp", gui);
		GUIPopUp popUpData = Add<GUIPopUp>(popUp);
		popUpData.pointsLbl = Label("lblPopUpPoints", popUp);
		popUpData.diffLbl = Label("lblPopUpDiff", popUp);
		popUpData.recordObj = Label("lblPopUpRecord", popUp, "Record!").gameObject;
		Button("bttnNextLevel", popUp, gui, "PlayNextUnlockedLevel", "Next level");

		quest.colorQuestPaneObj = Obj("colorQuestPane", gui);
		quest.sprColor = Add<UISprite>(Obj("sprColor", quest.colorQuestPaneObj));
		quest.sprTimer = Add<UIFilledSprite>(Obj("sprTimer", quest.colorQuestPaneObj));
		quest.timeOutLabel = Label("lblTimeOut", quest.colorQuestPaneObj, "Time out!").gameObject;
		quest.comboPaneObj = Obj("comboPane", gui);
		for (int i = 0; i < 6; i++) Add<UISprite>(Obj("sprMark" + i, quest.colorQuestPaneObj));
		quest.comboLbl = Label("lblCombo", quest.comboPaneObj).gameObject;
		// Here pointsLbl is a container object holding the points and multiplier labels, not a
		// label itself.
		quest.pointsLbl = Obj("questPoints", quest.comboPaneObj);
		quest.pointsAchieveLabel = Label("lblPointsAchieve", quest.pointsLbl);
		quest.comboMultiplierLabel = Label("lblComboMultiplier", quest.pointsLbl);

		blood.bloodPaneObj = Obj("bloodPane", gui);
		// The sprites are named blood_0 up to numberOfBloods - 1.
		for (int i = 0; i < blood.numberOfBloods; i++) Add<UISprite>(Obj("blood_" + i, blood.bloodPaneObj));
	}
}
