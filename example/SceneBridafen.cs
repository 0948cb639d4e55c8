/*
 * Builds the Bridafen scene's persistent script objects and the Loading scene's single loader
 * object.
 */
using UnityEngine;

public static partial class SceneBuilder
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
