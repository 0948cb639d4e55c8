/*
 * Builds the main menu scene: a camera, a MenuUI root scaled to 0.002 that carries every menu
 * script, and the menu panes as its children. The panes are config, social, main, info, language,
 * ranking, level and character. A menu character with its animations and a spinning background
 * come after. Most buttons message the MenuUI root, level buttons message their own level item,
 * and character buttons get no target. ScreenMenuSwitcher is wired last, once the main pane, level
 * pane, character pane and model exist. MenuSprite and MenuClips return what they build, so calls
 * can be nested.
 */
using UnityEngine;

public static partial class SceneBuilder
{
	static void BuildMenu()
	{
		GameObject mainCam = Obj("Main Camera", null, 0, 1, -10);
		mainCam.tag = "MainCamera";
		Add<Camera>(mainCam);

		GameObject ui = Obj("MenuUI");
		ui.transform.localScale = new Vector3(0.002f, 0.002f, 0.002f);
		MUIManager manager = Add<MUIManager>(ui);
		MUIConfigButtons config = Add<MUIConfigButtons>(ui);
		MUISocial social = Add<MUISocial>(ui);
		MUIMainButtons mainButtons = Add<MUIMainButtons>(ui);
		MUIInfo info = Add<MUIInfo>(ui);
		MUILanguage lang = Add<MUILanguage>(ui);
		MUIRanking rank = Add<MUIRanking>(ui);
		MUILevelSelection lvl = Add<MUILevelSelection>(ui);
		MUICenterPane center = Add<MUICenterPane>(ui);
		MUICharSelection chars = Add<MUICharSelection>(ui);
		ScreenMenuSwitcher switcher = Add<ScreenMenuSwitcher>(ui);

		GameObject configPane = Obj("ConfigButtons", ui, -400, -300);
		// MenuClips wraps each button, giving it a 0.5 s clip, such as ConfigWheel, as its default
		// animation.
		config.buttConfig = MenuClips(Button("buttConfig", configPane, ui, "configPressed"), 0.5f, "ConfigWheel");
		config.buttSound = MenuClips(Button("buttSound", configPane, null, "toggleSound"), 0.5f, "PopSound");
		ButtSoundEnabled sound = Add<ButtSoundEnabled>(config.buttSound);
		sound.iconSound = MenuSprite("iconSound", config.buttSound, "sound_on").gameObject;
		sound.iconNoSound = MenuSprite("iconNoSound", config.buttSound, "sound_off").gameObject;
		config.buttInfo = MenuClips(Button("buttInfo", configPane, ui, "showInfo"), 0.5f, "PopInfo");
		config.buttLang = MenuClips(Button("buttLang", configPane, ui, "showLang"), 0.5f, "PopLang");
		// The language flag starts with the English icon.
		lang.indicator = MenuSprite("flag", config.buttLang, "Lang_en_icon");

		social.socialPane = Obj("SocialPane", ui, 400, -300);
		social.buttFB = MenuClips(Button("buttFB", social.socialPane, ui, "fbLikeIt"), 0.5f, "PopFB");
		social.buttTW = MenuClips(Button("buttTW", social.socialPane, ui, "twLikeIt"), 0.5f, "PopTW");

		GameObject mainPane = Obj("MainButtons", ui);
		mainButtons.playButtContainer = Obj("PlayButtons", mainPane, 0, -200);
		Button("buttPlay", mainButtons.playButtContainer, ui, "showLevel", "Play");
		mainButtons.rankButtContainer = Obj("RankButtons", mainPane, 300, -200);
		Button("buttRank", mainButtons.rankButtContainer, ui, "showRank", "Ranking");
		Button("buttChar", Obj("CharButtons", mainPane, -300, -200), ui, "showCharSelection", "Characters");

		// The back button is made here, but MUIManager.showMainMenu hides it on Start.
		manager.buttBack = Button("buttBack", ui, ui, "back", "Back");
		manager.menuIndicator = MenuSprite("menuIndicator", ui, "indicator_0").gameObject;
		// The indicator holds two sprite frames, indicator_0 and indicator_1, and starts on the
		// first.
		Add<HelperSprite>(manager.menuIndicator).spriteNames = new string[] { "indicator_0", "indicator_1" };
		manager.musicMenu = Add<AudioSource>(Obj("MenuMusic", ui));
		manager.musicMenu.loop = true;
		// The menu music is an empty AudioClip given a 60 s length and set to loop.
		manager.musicMenu.clip = new AudioClip();
		manager.musicMenu.clip.length = 60;

		GameObject character = Obj("MenuCharacter");
		center.character = character;
		center.title = MenuSprite("Title", ui, "title").gameObject;
		Add<LookAt>(center.title);
		center.back = MenuSprite("CenterBack", ui, "center_back").gameObject;

		info.infoUI = Obj("InfoPane", ui);
		info.scrollController = Add<BoxCollider>(Obj("InfoScroll", info.infoUI));
		// The scroll colliders of the info and rank panes start disabled.
		info.scrollController.enabled = false;
		GameObject infoCam = Obj("InfoCamera", info.infoUI, 0, 0, -10);
		Add<Camera>(infoCam);
		Add<InfoCamAutoMove>(infoCam).Root = ui;
		Button("buttInfoFB", info.infoUI, ui, "facebookLikeIt", "Facebook");

		lang.langMenuContainer = Obj("LangPane", ui);
		// These two arrays are parallel, and the loop runs over langs.Length, so both must stay
		// the same length. For example, "Sp" gives button buttSp, message setSpanish and label
		// text "sp".
		string[] langs = { "En", "Sp", "Br", "Fr", "It", "Gr" };
		string[] setters = { "setEnglish", "setSpanish", "setPortuguese", "setFrench", "setItalian", "setGerman" };
		for (int i = 0; i < langs.Length; i++)
			Button("butt" + langs[i], lang.langMenuContainer, ui, setters[i], langs[i].ToLower());

		rank.rankUI = Obj("RankPane", ui);
		rank.rankingContainer = Obj("RankContainer", Obj("RankTable", rank.rankUI));
		rank.scrollController = Add<BoxCollider>(Obj("RankScroll", rank.rankUI));
		rank.scrollController.enabled = false;
		// Each difficulty has an On and an Off button that send the same message.
		rank.buttEasyOn = Button("buttEasyOn", rank.rankUI, ui, "showEasy", "Easy");
		rank.buttEasyOff = Button("buttEasyOff", rank.rankUI, ui, "showEasy", "Easy");
		rank.buttMedOn = Button("buttMedOn", rank.rankUI, ui, "showMedium", "Medium");
		rank.buttMedOff = Button("buttMedOff", rank.rankUI, ui, "showMedium", "Medium");
		rank.buttExtOn = Button("buttExtOn", rank.rankUI, ui, "showHard", "Hard");
		rank.buttExtOff = Button("buttExtOff", rank.rankUI, ui, "showHard", "Hard");
		GameObject rankCam = Obj("RankCamera", rank.rankUI, 0, 0, -10);
		Add<Camera>(rankCam);
		rank.cam = Add<CamAutoScroll>(rankCam);
		rank.cam.Root = ui;
		// The rank camera auto-scrolls between y 500 and y -500.
		rank.cam.topY = 500;
		rank.cam.bottomY = -500;
		rank.cam.autoscroll = true;

		lvl.levelSelectionUI = Obj("LevelPane", ui);
		GameObject items = Obj("LevelItems", lvl.levelSelectionUI);
		string[] worlds = { "Orange", "Spiral", "Space", "Psycho" };
		for (int i = 0; i < worlds.Length; i++) {
			// The x offset -300 + 200 * i places the four worlds at -300, -100, 100 and 300, all
			// at y -250.
			GameObject obj = Obj("Level" + i, items, -300 + 200 * i, -250);
			LevelItem item = Add<LevelItem>(obj);
			item.levelId = i;
			item.itemCollider = Add<BoxCollider>(obj);
			item.cover = MenuSprite("cover", obj, "cover");
			item.lockBack = MenuSprite("lockBack", obj, "lock_back");
			item.alock = MenuSprite("alock", obj, "lock");
			Label("LevelTitle" + i, obj, worlds[i]);
			item.buttons = Obj("Buttons", obj);
			// These buttons message their own level object. Only the Normal and Hard buttons are
			// stored, and the whole button group starts inactive.
			Button("buttLvl" + i + "Easy", item.buttons, obj, "startEasy", "Easy");
			item.buttMedium = Button("buttLvl" + i + "Normal", item.buttons, obj, "startNormal", "Normal");
			item.buttHard = Button("buttLvl" + i + "Hard", item.buttons, obj, "startHard", "Hard");
			item.buttons.SetActive(false);
		}

		chars.charMenuContainer = Obj("CharPane", ui);
		chars.lockedPane = Label("LockedPane", chars.charMenuContainer).gameObject;
		chars.statsPane = Obj("StatsPane", chars.charMenuContainer);
		string[] stats = { "0_speed_star_", "1_acc_star_", "2_hand_star_" };
		foreach (string stat in stats)
			for (int i = 1; i <= 3; i++) MenuSprite(stat + i, chars.statsPane, "star");
		GameObject sparkles = Obj("CharParticles", character, 0, 1);
		chars.emitter = Add<ParticleEmitter>(sparkles);
		chars.emitter.minEnergy = 1;
		Add<ZRotator>(sparkles);
		// Each row holds speed, acceleration and handling for one character; for example,
		// character 3 gets 3, 2, 1. The loop runs to 7, which must match the row count.
		int[,] charStats = { { 2, 1, 1 }, { 1, 2, 1 }, { 1, 1, 2 }, { 3, 2, 1 }, { 2, 3, 1 }, { 1, 2, 3 }, { 3, 3, 2 } };
		for (int i = 0; i < 7; i++) {
			GameObject obj = Button("buttChar" + i, chars.charMenuContainer, null, "OnSelection");
			Add<CharacterItem>(obj).charId = i;
			PlayerStats ps = Add<PlayerStats>(obj);
			ps.speed = charStats[i, 0];
			ps.acceleration = charStats[i, 1];
			ps.handling = charStats[i, 2];
			// Each face sprite sits under a child called "Button" and uses sprite face_0 to
			// face_6.
			MenuSprite("face", Obj("Button", obj), "face_" + i);
			MenuSprite("lock", obj, "lock");
		}

		MCharAnimationController anim = Add<MCharAnimationController>(character);
		// The first call makes "funny" the default clip. The Loop wrap mode is then set for the
		// whole Animation, and only the four one-shot clips added after it are switched to Once.
		MenuClips(character, 2, "funny", "idle");
		character.animation.wrapMode = WrapMode.Loop;
		MenuClips(character, 1.5f, "backflip", "onefoot", "hello", "boring");
		foreach (string once in new string[] { "backflip", "onefoot", "hello", "boring" })
			character.animation[once].wrapMode = WrapMode.Once;
		// The body collider is 1 x 2 x 1 centred at y 1, so it covers the model from its feet at y
		// 0 to y 2.
		BoxCollider body = Add<BoxCollider>(character);
		body.center = new Vector3(0, 1, 0);
		body.size = new Vector3(1, 2, 1);
		anim.charCollider = body;
		Add<SkinnedMeshRenderer>(Obj("jnt_root01", character));

		// The background sits 20 units into the scene and turns about Z at speed 10.
		GameObject background = Obj("MenuBackground", null, 0, 0, 20);
		Add<MenuBackgoundUpdate>(background);
		ObjectRotator spin = Add<ObjectRotator>(background);
		spin.onZ = true;
		spin.speed = 10;
		foreach (string cone in new string[] { "backgroundConeFront", "backgroundConeBack", "backgroundConeHole" })
			Add<MeshRenderer>(Obj(cone, background));

		switcher.MainMenuUI = mainPane;
		switcher.SceneSelectionUI = lvl.levelSelectionUI;
		switcher.CharSelectionUI = chars.charMenuContainer;
		switcher.CharModel = character;
	}

	/// <summary>
	/// Adds a UISprite on a new child and sets which sprite it shows.
	/// </summary>
	static UISprite MenuSprite(string name, GameObject parent, string sprite)
	{
		UISprite spr = Add<UISprite>(Obj(name, parent));
		spr.spriteName = sprite;
		return spr;
	}

	/// <summary>Gives obj an Animation (if it has none) with a clip of this length under each name; the first is the default clip.</summary>
	static GameObject MenuClips(GameObject obj, float length, params string[] names)
	{
		// An existing Animation is reused, so repeated calls on one object add clips to the same
		// component.
		Animation anim = obj.animation != null ? obj.animation : Add<Animation>(obj);
		foreach (string name in names) {
			AnimationClip clip = new AnimationClip();
			clip.length = length;
			anim.AddClip(clip, name);
			// Only the very first clip becomes the default; later clips and later calls leave it
			// as it is.
			if (anim.clip == null) anim.clip = clip;
		}
		return obj;
	}
}
