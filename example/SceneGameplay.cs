/*
 * Builds the Gameplay world piece by piece: one level object carries the level, platform, item and
 * obstacle controllers, each given its prefabs. After that come the audio object, the player with
 * its monster model and clips, the main and background cameras, and two long trigger zones below
 * the track. Each Gp helper makes one prefab or piece and returns it, so the caller can store it
 * straight into a controller field. GpTrigger and GpSound are shared by the prefab builders, and
 * every sound clip takes the name of the object that holds its AudioSource.
 */
using UnityEngine;

public static partial class SceneBuilder
{
	/// <summary>The Gameplay world: level controller with its prefabs, audio, player, camera, background, death and rescue zones.</summary>
	static void BuildGameplayWorld()
	{
		GameObject level = Obj("LevelController");
		Add<LevelController>(level);
		PlatformsController platforms = Add<PlatformsController>(level);
		// All three platform prefabs come from GpPlatform, so they share the same 5 x 1 x 5
		// trigger, touch animation and particle child, and differ only by name.
		platforms.pltfRoundPrefab = GpPlatform("PlatformRound");
		platforms.pltfConePrefab = GpPlatform("PlatformCone");
		platforms.pltfRockPrefab = GpPlatform("PlatformRock");
		ItemsController items = Add<ItemsController>(level);
		items.bubblePrefab = GpBubble();
		items.firePrefab = Prefab("FireTail");
		// The fire prefab's particle parts sit on its root, next to the FireTail script.
		Add<ParticleEmitter>(items.firePrefab);
		Add<ParticleRenderer>(items.firePrefab);
		// Fire lasts long enough for FireTail's unlock of character 4 after 10 s of fire.
		Add<FireTail>(items.firePrefab).fireTime = 12;
		items.moonPrefab = Prefab("Moon");
		Add<Moon>(items.moonPrefab);
		ObstaclesController obstacles = Add<ObstaclesController>(level);
		obstacles.meteorPrefab = GpMeteor();
		obstacles.createPrefab = GpCreate();
		obstacles.bombPrefab = GpBomb();

		GameObject audio = Obj("AudioLevel");
		AudioLevel audioLevel = Add<AudioLevel>(audio);
		// The third argument is the clip length in seconds; sfxWind is the only looping sound on
		// this object.
		audioLevel.sfxCoincidence = GpSound("sfxCoincidence", audio, 1);
		audioLevel.sfxWrong = GpSound("sfxWrong", audio, 1);
		audioLevel.sfxWind = GpSound("sfxWind", audio, 10, true);
		audioLevel.sfxPreTimer = GpSound("sfxPreTimer", audio, 1);
		audioLevel.sfxTimming = GpSound("sfxTimming", audio, 12);
		audioLevel.sfxTimeOut = GpSound("sfxTimeOut", audio, 1);
		audioLevel.sfxCounterNormal = GpSound("sfxCounterNormal", audio, 1.2f);
		audioLevel.sfxCounterRecord = GpSound("sfxCounterRecord", audio, 1.2f);
		audioLevel.sfxNewRecord = GpSound("sfxNewRecord", audio, 2);
		audioLevel.sfxGameOver = GpSound("sfxGameOver", audio, 2);

		GameObject player = Obj("MainPlayer");
		player.tag = "Player";
		CharacterController controller = Add<CharacterController>(player);
		// Raising the centre one unit puts the capsule's base at the transform's origin, which
		// PlayerController sets to a platform's top on landing.
		controller.center = new Vector3(0, 1, 0);
		Add<AccelerometterInput>(player);
		Add<PlayerController>(player);
		Add<PlayerAnimations>(player);
		PlayerSounds sounds = Add<PlayerSounds>(player);
		sounds.sfxError = GpSound("sfxError", player, 1);
		sounds.sfxLaught = GpSound("sfxLaught", player, 1);
		sounds.sfxGreat = GpSound("sfxGreat", player, 1);
		sounds.sfxOk = GpSound("sfxOk", player, 1);
		sounds.sfxSplat = GpSound("sfxSplat", player, 1);
		sounds.sfxFalling = GpSound("sfxFalling", player, 1);
		// The monster model is a child of the player; jump, break and backflip play once, and the
		// other clips loop.
		GameObject monster = Obj("monster", player);
		Animation anim = Add<Animation>(monster);
		GpClip(anim, "funny", 2, WrapMode.Loop);
		GpClip(anim, "jump", 0.3f, WrapMode.Once);
		GpClip(anim, "air", 1, WrapMode.Loop);
		GpClip(anim, "break", 0.4f, WrapMode.Once);
		GpClip(anim, "fireball", 1, WrapMode.Loop);
		GpClip(anim, "lunar", 1, WrapMode.Loop);
		GpClip(anim, "backflip", 0.6f, WrapMode.Once);
		Add<SkinnedMeshRenderer>(Obj("jnt_root01", monster));

		// This start offset (0, 3, -7) equals PlayerCameraFollow's near distance, so camera 0
		// starts in place for a player at the origin.
		GameObject cam = Obj("Main Camera", null, 0, 3, -7);
		cam.tag = "MainCamera";
		Camera camera = Add<Camera>(cam);
		Add<PlayerCameraFollow>(cam);
		GameObject backCam = Obj("BackgroundCamera");
		Add<Camera>(backCam);
		// The background camera copies the main camera's rotation; its Background child is placed
		// at its origin.
		Add<CloneCameraRotation>(backCam).toCloneCamera = camera;
		GameObject background = Obj("Background", backCam, 0, 0, 0);
		Add<BackgroundUpdate>(background);
		foreach (string cone in new[] { "backgroundConeFront", "backgroundConeBack", "backgroundConeHole" })
			Add<MeshRenderer>(Obj(cone, background));
		GameObject fence = Obj("Fence", background);
		Add<MeshRenderer>(fence);
		Add<FenceTextureOffset>(fence);

		// RescueZone at y -4 lies above DeathZone at y -15, so a fall passes the rescue zone
		// first.
		GpZone<RescueZone>("RescueZone", -4);
		GpZone<DeathZone>("DeathZone", -15);
	}

	/// <summary>
	/// Each platform gets a 5 x 1 x 5 trigger for landings, a PlatformScript, a rock child with a
	/// 0.3 s one-shot "touch" clip, and a particle child half a unit up.
	/// </summary>
	static GameObject GpPlatform(string name)
	{
		GameObject platform = Prefab(name);
		GpTrigger(platform, new Vector3(5, 1, 5));
		Add<PlatformScript>(platform);
		GameObject rock = Obj("rock", platform);
		Add<MeshRenderer>(rock);
		GpClip(Add<Animation>(rock), "touch", 0.3f, WrapMode.Once);
		GameObject shoot = Obj("ParticleShoot", platform, 0, 0.5f, 0);
		Add<ParticleEmitter>(shoot).minEnergy = 1;
		Add<ParticleRenderer>(shoot);
		return platform;
	}

	static GameObject GpBubble()
	{
		GameObject bubble = Prefab("Bubble");
		Bubble script = Add<Bubble>(bubble);
		script.field = Obj("field", bubble, 0, 1, 0);
		Add<MeshRenderer>(script.field);
		script.shine = Obj("shine", bubble, 0, 1, 0);
		Add<MeshRenderer>(script.shine);
		Add<LookAt>(script.shine);
		// The bubble's sound is a bare AudioClip of 1 s, with no AudioSource of its own.
		script.sfx = new AudioClip { name = "bubble", length = 1 };
		return bubble;
	}

	static GameObject GpMeteor()
	{
		GameObject meteor = Prefab("Meteor");
		GpTrigger(meteor, new Vector3(2, 2, 2));
		// The meteor's own looping 3 s sound sits on the prefab root, so its clip is named
		// "Meteor".
		GpSound(meteor, 3, true);
		Add<MeshRenderer>(Obj("MeteorMesh", meteor));
		GameObject particles = Obj("MeteorParticles", meteor);
		Add<ParticleEmitter>(particles);
		Add<ParticleRenderer>(particles);
		Add<Meteoro>(meteor);
		return meteor;
	}

	static GameObject GpCreate()
	{
		GameObject create = Prefab("Create");
		GpTrigger(create, new Vector3(2, 2, 2));
		GameObject box = Obj("box", create);
		Add<MeshRenderer>(box);
		// The box spins about Y at speed 90 while the root stays still.
		ObjectRotator rotator = Add<ObjectRotator>(box);
		rotator.onY = true;
		rotator.speed = 90;
		Add<Light>(Obj("glow", create));
		GameObject particles = Obj("particles", create);
		Add<ParticleEmitter>(particles).minEnergy = 1;
		Add<ParticleRenderer>(particles);
		Add<ZRotator>(particles);
		// The touch sound sits on the root, a 1 s one-shot clip named "Create".
		Add<Create>(create).sfxTouch = GpSound(create, 1, false);
		return create;
	}

	static GameObject GpBomb()
	{
		GameObject bomb = Prefab("Bomb");
		GpTrigger(bomb, new Vector3(1.5f, 1.5f, 1.5f));
		Add<MeshRenderer>(Obj("BombMesh", bomb));
		Add<Bomb>(bomb);
		return bomb;
	}

	/// <summary>
	/// A zone is a flat trigger 1000 wide, 2 high and 200000 long at height y. Because its centre
	/// is moved to z 99900, it spans z -100 to 199900 and runs almost entirely ahead of the start.
	/// </summary>
	static void GpZone<T>(string name, float y) where T : Component
	{
		GameObject zone = Obj(name, null, 0, y, 0);
		BoxCollider box = GpTrigger(zone, new Vector3(1000, 2, 200000));
		box.center = new Vector3(0, 0, 99900);
		Add<T>(zone);
	}

	/// <summary>
	/// Returns the collider so that callers such as GpZone can move its centre.
	/// </summary>
	static BoxCollider GpTrigger(GameObject obj, Vector3 size)
	{
		BoxCollider box = Add<BoxCollider>(obj);
		box.isTrigger = true;
		box.size = size;
		return box;
	}

	/// <summary>
	/// Makes a child named name under parent and puts the sound on it.
	/// </summary>
	static AudioSource GpSound(string name, GameObject parent, float length, bool loop = false)
	{
		return GpSound(Obj(name, parent), length, loop);
	}

	static AudioSource GpSound(GameObject obj, float length, bool loop)
	{
		AudioSource source = Add<AudioSource>(obj);
		// The clip takes the object's name and the given length.
		source.clip = new AudioClip { name = obj.name, length = length };
		source.loop = loop;
		return source;
	}

	static void GpClip(Animation anim, string name, float length, WrapMode wrap)
	{
		// Each clip is registered under the same name it carries.
		anim.AddClip(new AnimationClip { name = name, length = length, wrapMode = wrap }, name);
	}
}
