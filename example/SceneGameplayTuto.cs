using UnityEngine;

public static partial class SceneBuilder
{
	/// <summary>The tutorial: its manager, the tip pane with its OK button, the side colliders that follow the player; and the FPS counter.</summary>
	static void BuildGameplayTuto()
	{
		GameObject sides = Obj("TutoSides", null, 0, 0, Named("MainPlayer").transform.position.z);
		PlayerFollower follower = Add<PlayerFollower>(sides);
		GameObject left = SideCollider("LeftCollider", sides, -SideX);
		GameObject right = SideCollider("RightCollider", sides, SideX);

		GameObject gui = Obj("GUITuto", Named("GUI_camera"));
		GUITuto guiTuto = Add<GUITuto>(gui);
		GameObject pane = Obj("TutoPane", gui);
		guiTuto.tutoPaneObj = pane;
		guiTuto.tutoLbl = Label("TutoLabel", pane);
		GameObject manager = Obj("TutorialManager");
		guiTuto.okButton = Button("TutoOkButton", pane, manager, "okButtonPressed", "OK");
		pane.SetActive(false);

		TutorialManager tuto = Add<TutorialManager>(manager);
		tuto.leftCollider = left;
		tuto.rightCollider = right;
		tuto.follower = follower;
		tuto.DevicePaneObj = Obj("DevicePane", gui);
		Obj("SprH", tuto.DevicePaneObj);
		Obj("SprV", tuto.DevicePaneObj);
		tuto.IndicatorsPaneObj = Obj("IndicatorsPane", gui);
		Obj("indArrow", tuto.IndicatorsPaneObj);
		Obj("indCircle", tuto.IndicatorsPaneObj);

		GameObject fps = Obj("FPS", null, 0.9f, 0.95f);
		Add<GUIText>(fps);
		Add<FPS>(fps);
	}

	// Slabs from x = +-3 outwards: each swing of the player to a side enters one once.
	const float SideX = 23f;

	static GameObject SideCollider(string name, GameObject parent, float x)
	{
		GameObject side = Obj(name, parent, x);
		BoxCollider box = Add<BoxCollider>(side);
		box.isTrigger = true;
		box.size = new Vector3(40, 20, 4);
		Add<TutorialSideTouch>(side);
		return side;
	}
}
