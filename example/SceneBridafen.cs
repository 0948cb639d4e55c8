using UnityEngine;

public static partial class Scenes
{
	static void BuildBridafen()
	{
		Add<SlashScript>(Obj("SlashScript"));
		Add<TrackerPersist>(Obj("TrackerPersist"));
		Add<Localization>(Obj("Localization"));
	}

	static void BuildLoading()
	{
		Add<Loader>(Obj("Loader"));
	}
}
