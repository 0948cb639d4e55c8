/*
 * Serializable enums name the game's buttons, states, colours, menus, difficulties, items and
 * scenes, while two static classes hold plain integer constants for code that compares ints.
 */
using UnityEngine;
using System;


	[Serializable]	public enum Buttons{
		menu,
		pause,
		sound,
		music,
		restart,
		cam,
	}
	[Serializable]	public enum DeathCause{
		falling,
		explode,
	}
	[Serializable]	public enum GameState{
		idle,
		playing,
		dying,
		dead,
		pause,
		tutorial,
	}
	[Serializable]	enum PlayerStates{
		idle,
		jumping,
		dying,
		dead,
	}
	[Serializable]	public enum ColorsId{
		normal,
		red,
		blue,
		green,
		yellow,
		orange,
		purple,
	}
	[Serializable]	public enum MenuIds{
		main,
		config,
		info,
		language,
		level,
		character,
		ranking,
	}
	[Serializable]	public enum InLevelDiff{
		baby,
		easy,
		medium,
		hard,
		extreme,
	}
	/// <summary>
	/// Numbering starts at 1, so fire is 2, moon 3 and empty 4, and no member has the value 0.
	/// </summary>
	[Serializable]	public enum Items{
		bubble = 1,
		fire,
		moon,
		empty,
	}
	[Serializable]	public enum Scenes{
		loading,
		bridafen,
		mainMenu,
		gameplay,
	}
	[Serializable]	public enum Touches{
		normal,
		rightColor,
		wrongColor,
	}
	[Serializable]	public enum GameDiff{
		easy,
		normal,
		hard,
	}
	/// <summary>
	/// These integers follow GameState's order, with END at dead's position 3.
	/// </summary>
	public static class STATE{
		public const int IDLE = 0;
		public const int PLAYING = 1;
		public const int DYING = 2;
		public const int END = 3;
		public const int PAUSE = 4;
		public const int TUTORIAL = 5;
	}
	public static class CHAR_SLUG{
		public const int PURPLE = 3;
		public const int PINK = 5;
	}
