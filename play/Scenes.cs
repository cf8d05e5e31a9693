// The game's scenes and prefabs, built in code as the Unity editor would hold them: Register adds
// them to the host in build order. Art and sound are blank placeholders: sprite definitions with a
// name and a size, plain materials and textures, clips with a name and a length.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes {

	// Scene names in build order: 0 the splash, 1 level zero, then the levels, then the rest.
	public static List<string> names = new List<string>();

	// The levels after level zero, items in pixels from the screen's centre (x right, z up):
	// C collectible, O obstacle, D still and R rotating detonator (four guns each), P fixed portal,
	// H the last level's hole.
	public static string[] levels = {
		"C 100 0|C 300 0",
		"C 380 0|O -300 200|D 150 0|R 150 220|P -300 -200",
		"C 200 0|H -300 200",
	};

	public static tk2dSpriteCollectionData circles;
	static GameObject dropZero, portal, trail, marker, markerBlue, levelButton, frontPlane;
	static AudioClip wind;

	public static void Register () {
		names.Clear();
		// Circle sprites of every size the circle factory knows, and the few other sprites.
		circles = new tk2dSpriteCollectionData { halfTargetHeight = 384, spriteDefinitions =
			CircleFACTORY.circleSizes.Select(s => Def("CircleWhite_" + s, s, s))
			.Concat(CircleFACTORY.spiralSizes.Select(s => Def("spiral1_" + s, s, s)))
			.Concat(new[] { "arrow_0", "arrow_1", "arrow_2", "hand", "logo" }.Select(n => Def(n, 64, 64)))
			.Append(Def("thankyou", 512, 128)).ToArray() };
		wind = AudioClip.Create("wind", 4f);
		Prefabs();

		Add("Splash", () => {
			Common();
			New("SplashScreen").AddComponent<SplashScreen>();
			// The gesture tracker starts here and, while tracking, stays for every later scene.
			GameObject tracker = New("GestureTracker");
			tracker.AddComponent<LineRenderer>();
			tracker.AddComponent<GestureTrackerMain>();
			tracker.AddComponent<GestureTrackerGUI>();
		});
		Add("LevelZero", LevelZeroScene);
		for (int i = 0; i < levels.Length; i++) {
			int n = i;
			Add("Level" + (n + 1), () => Level(n));
		}
		Add("LevelMenu", () => {
			Common();
			Bg();
			New("GUI Text").AddComponent<GUIText>();
			New("ButtonContainer");
			New("LevelMenu").AddComponent<LevelMenueMain>().levelButton = levelButton;
		});
		Add("DebugPanels", () => {
			Common();
			New("DeleteProgressGUI").AddComponent<DeleteProgressGUI>();
			New("DeleteProgressHidden").AddComponent<DeleteProgressHidden>();
			New("DeletePlayerPrefs").AddComponent<DeletePlayerPrefs>();
		});
		Add("LoadReached", () => {
			Common();
			New("LoadReached").AddComponent<JustLoadReachedLevel>();
		});
		Add("Helpers", Helpers);
		LevelDATA.extraScenes = names.Count - 2 - levels.Length;
	}

	static void Add (string name, Action build) {
		names.Add(name);
		Host.AddScene(name, build);
	}

	static void Prefabs () {
		trail = Host.Prefab("Trail", go => go.AddComponent<TimedTrailRenderer>());
		Host.Prefab("Drop", Drop);
		dropZero = Host.Prefab("DropLevelZero", Drop);
		Host.Prefab("Projectile", go => {
			Body(Circle(go, 0, 0, 1, "Projectile"));
			Sprite(go, "CircleWhite_18");
			go.AddComponent<DetonatorProjectileMain>();
		});
		portal = Host.Prefab("Portal", go => Circle(go, 0, 0, 1, "Portal").AddComponent<PortalMain>());
		marker = Host.Prefab("GridMarker", go => Shape(go, new Color(0.5f, 0.5f, 0.5f), 4));
		markerBlue = Host.Prefab("GridMarkerBlue", go => Shape(go, Color.blue, 4));
		levelButton = Host.Prefab("LevelButton", go => Shape(go, Color.white, 60).AddComponent<LevelButtonMain>());
		frontPlane = Host.Prefab("FrontPlane", go => Shape(go, Color.white, 100).AddComponent<FrontPlaneMain>());
		Host.Prefab("CircleSpriteContainer", go => go.AddComponent<CircleSpriteContainerMain>().circleCollection = circles);
		foreach (string name in new[] { "LevelNumber", "LevelNumber2x" })
			Host.Prefab(name, go => {
				go.AddComponent<LevelNumberMain>();
				New("Number", go.transform).AddComponent<GUIText>();
			});
		foreach (string name in new[] { "ShowNextLevelNumber", "ShowNextLevelNumber2x" })
			Host.Prefab(name, go => {
				go.AddComponent<ShowNextLevelNumberMain>();
				New("PrevNumber", go.transform).AddComponent<GUIText>();
				New("NextNumber", go.transform).AddComponent<GUIText>();
			});
	}

	// The drop: a trigger sphere on a rigidbody, with its trail, wind sound and low-pass filter.
	static void Drop (GameObject go) {
		Body(Shape(Circle(go, 0, 0, 24, "Drop"), Color.white, 24));
		go.transform.position = new Vector3(0, 1, 0);
		go.AddComponent<TrailsController>().trailObj = trail;
		go.AddComponent<GestureSound>().windSound = wind;
		go.AddComponent<AudioLowPassFilter>();
		go.AddComponent<GestureAudioFilter>();
		go.AddComponent<DropMain>();
	}

	// What every scene has first: the sound library and circle factory that the first scene keeps
	// (later copies remove themselves), and the top-down camera over the screen.
	static GameObject Common () {
		GameObject lib = New("SoundLIB");
		SoundLIB sounds = lib.AddComponent<SoundLIB>();
		sounds.levelComleteSound = AudioClip.Create("levelComplete", 2f);
		sounds.fingerDown = AudioClip.Create("fingerDown", 0.2f);
		sounds.fingerUp = AudioClip.Create("fingerUp", 0.2f);
		sounds.levelButton = AudioClip.Create("levelButton", 0.2f);
		sounds.levelChange = AudioClip.Create("levelChange", 0.5f);
		sounds.orgelSound = AudioClip.Create("orgel", 6f);
		sounds.introSwishSound = AudioClip.Create("introSwish", 1f);
		sounds.failSounds = Clips("fail", 2);
		sounds.hitSounds = Clips("hit", 3);
		sounds.projectileDieSounds = Clips("projectileDie", 2);
		sounds.detonatorBurstSounds = Clips("detonatorBurst", 2);
		sounds.portalCreatedSounds = Clips("portalCreated", 1);
		sounds.portalDeletedSounds = Clips("portalDeleted", 1);
		lib.AddComponent<CircleFACTORY>();
		lib.AddComponent<DestroyIfDuplicate>();
		GameObject cam = New("Main Camera", null, Screen.width * 0.5f, 100, Screen.height * 0.5f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = Screen.height * 0.5f;
		return cam;
	}

	static List<AudioClip> Clips (string name, int count) {
		return Enumerable.Range(1, count).Select(i => AudioClip.Create(name + i, 0.5f)).ToList();
	}

	static GameObject Bg () {
		return Shape(New("BgPlane", null, Screen.width * 0.5f, 0, Screen.height * 0.5f), new Color(0.9f, 0.9f, 0.85f), 100);
	}

	static void LevelZeroScene () {
		LevelZero zero = Common().AddComponent<LevelZero>();
		zero.color1 = new Color(0.95f, 0.9f, 0.8f);
		zero.color2 = Color.white;
		Bg();
		// The start screen's parts start before the screen itself, which shows them.
		GameObject screen = New("StartScreenBlek", null, Screen.width * 0.5f, 10, Screen.height * 0.5f);
		Shape(New("MaskedTexture", screen.transform), Color.white, 100).AddComponent<MaskedTexture>().maskScale = 55;
		Shape(New("Logo", screen.transform, 0, 1, 0), Color.black, 100).AddComponent<LogoBlek>();
		Shape(New("SoftCircle", screen.transform, 0, 2, 0), Color.white, 100).AddComponent<SoftCircle>();
		screen.AddComponent<StartScreenBlekMain>();
		Transform level = New("LevelConstruction").transform;
		// The start collectible waits just off the right edge.
		Collectible(level, Screen.width * 0.5f + 30, 0);
		GameObject obstacle = Shape(Circle(New("ObstacleZero", level), 0, Screen.height * 0.3f, 40, "Obstacle"), Color.black, 40);
		Sprite(obstacle, "CircleWhite_42");
		obstacle.AddComponent<ObstacleZeroMain>().circleCollection = circles;
		Snap();
		GameObject scripts = New("MainGameScripts");
		LevelZeroMain main = scripts.AddComponent<LevelZeroMain>();
		main.drop = dropZero.transform;
		main.fPlane = frontPlane;
		scripts.AddComponent<LevelZeroManager>();
		scripts.AddComponent<PortalManager>().portal = portal.transform;
		New("LevelZeroUI").AddComponent<LevelZeroUI>();
	}

	static void Level (int n) {
		Common();
		Bg();
		Transform level = New("LevelConstruction").transform;
		foreach (string item in levels[n].Split('|')) {
			string[] f = item.Split(' ');
			int x = int.Parse(f[1]), z = int.Parse(f[2]);
			if (f[0] == "C") Collectible(level, x, z);
			if (f[0] == "O") Shape(Circle(New("Obstacle", level), x, z, 40, "Obstacle"), Color.black, 40).AddComponent<ObstacleMain>().circleCollection = circles;
			if (f[0] == "D" || f[0] == "R") Detonator(level, x, z, f[0] == "R");
			if (f[0] == "P") Circle(New("FixedPortal", level), x, z, 80, "Portal").AddComponent<PortalMain>().fixedPortal = true;
			if (f[0] == "H") {
				GameObject hole = Shape(New("LastHole", level, x, 0, z), Color.black, 40);
				hole.AddComponent<MeshCollider>();
				hole.AddComponent<LastHoleMain>().circleCollection = circles;
			}
		}
		Snap();
		GameObject scripts = New("MainGameScripts");
		scripts.AddComponent<MainGame>();
		// A level is in construction where the project's level folder is at hand, as in the editor.
		scripts.AddComponent<LevelManager>().levelConstruction = System.IO.Directory.Exists("Assets/Script");
		scripts.AddComponent<DetonatorManager>();
		scripts.AddComponent<PortalManager>().portal = portal.transform;
		GameObject select = New("LevelSelectPrefab");
		select.AddComponent<LevelSelectMain>();
		select.AddComponent<LevelSelectGUI>();
		if (n == 0) {
			// The swipe hints: an animated arrow and a hand that slides along an arc.
			ShowMovementMain hint = New("SwipeHint", null, Screen.width * 0.5f, 5, Screen.height * 0.3f).AddComponent<ShowMovementMain>();
			hint.swipeArow = Sprite(New("SwipeArrow", hint.transform), "arrow_0").transform;
			hint.swipeArow.gameObject.AddComponent<Animation>();
			Transform slide = New("HandSlide", hint.transform).transform;
			slide.gameObject.AddComponent<Animation>();
			hint.swipeHand = Sprite(New("SwipeHand", slide), "hand").transform;
			GameObject arc = New("SwipeArc", null, Screen.width * 0.5f, 5, Screen.height * 0.2f);
			Sprite(arc, "arrow_0");
			arc.AddComponent<tk2dSpriteAnimator>().CurrentClip = new tk2dSpriteAnimationClip { frames = new[] { "arrow_0", "arrow_1", "arrow_2" }, fps = 10 };
			arc.AddComponent<ShowMovementArcMain>();
		}
		if (n == levels.Length - 1) {
			scripts.AddComponent<LastLevelHandler>();
			// The thank-you screen sits on the last hole, which the hole's MoveTo puts at the camera's
			// goal before Show: a plane, the text and the white circle.
			Transform hole = level.Find("LastHole");
			LastLevelMain last = New("LastLevel").AddComponent<LastLevelMain>();
			last.bgPlane = OnHole(Shape(New("LastBgPlane", null, 0, 10, 0), Color.white, 100), hole);
			last.thankyou = OnHole(Sprite(New("ThankYou", null, 0, 50, 100), "thankyou").gameObject, hole);
			GameObject circle = Circle(New("WhiteCircle", null, 0, 50, 0), 0, -150, 80, "Untagged");
			Sprite(circle, "CircleWhite_82");
			circle.AddComponent<LastCircleMain>();
			last.whiteCircle = OnHole(circle, hole);
		}
	}

	// Hangs go on the hole, its present position an offset from the hole's, its world size kept.
	static Transform OnHole (GameObject go, Transform hole) {
		go.transform.position += hole.position;
		go.transform.parent = hole;
		return go.transform;
	}

	static void Helpers () {
		GameObject cam = Common();
		cam.AddComponent<CameraFollow2D>();
		cam.AddComponent<CameraMatrixBlender>();
		cam.AddComponent<ScreensizeAndQualityManager>();
		ZeroCamMain zeroCam = cam.AddComponent<ZeroCamMain>();
		GameObject bg = Bg();
		BgChange change = bg.AddComponent<BgChange>();
		change.showGUI = true;
		change.mat1 = Mat(Color.white);
		change.mat2 = Mat(new Color(0.5f, 0.5f, 0.5f));
		change.mat3 = Mat(Color.red);
		change.mat4 = Mat(new Color(0f, 1f, 0f));
		change.mat5 = Mat(Color.blue);
		change.mat6 = Mat(new Color(1f, 0.92f, 0.02f));
		change.mat7 = Mat(Color.black);
		bg.AddComponent<ResizePlane>();
		zeroCam.bgPlane = bg.transform;
		zeroCam.bgPlaneTop = Shape(New("BgPlaneTop", null, 0, 1, 0), Color.white, 100).transform;
		zeroCam.blackCylinder = Shape(New("BlackCylinder"), Color.black, 50).transform;
		Sprite(New("CenteredSprite"), "logo").gameObject.AddComponent<CenterSpriteAtStart>();
		Sprite(New("PixelPerfectSprite"), "logo").gameObject.AddComponent<MakePixelPerfekt>();
		Sprite(New("AnimatedSprite"), "logo").gameObject.AddComponent<tk2dAnimationAdapter>();
		GameObject text = New("AnimatedText");
		text.AddComponent<tk2dTextMesh>();
		text.AddComponent<tk2dAnimationAdapter>();
		MaskedTextureScaleAndPosition mask = Shape(New("MaskedTexture", null, 0, 2, 0), Color.white, 100).AddComponent<MaskedTextureScaleAndPosition>();
		mask.logo = Shape(New("MaskLogo", null, 0, 3, 0), Color.black, 50);
		New("PathMover", null, 100, 1, 100).AddComponent<MoveAlongBPath>();
		DropsMain drops = New("Drops").AddComponent<DropsMain>();
		drops.touchSphere = New("TouchSphere", drops.transform, 200, 1, 300).transform;
		drops.touchSphereAliasUP = New("TouchSphereUp", drops.transform).transform;
		drops.touchSphereAliasDOWN = New("TouchSphereDown", drops.transform).transform;
		New("WhiteTrail", New("TrailHolder").transform).AddComponent<ZeroWhiteTrail>().transToFollow = drops.touchSphere;
		New("LeftRightTest").AddComponent<LeftRightTest>().target = drops.touchSphere;
		New("LevelConstruction");
		New("VideoHelper").AddComponent<VideoHelper>();
		New("DestroyOnAwake").AddComponent<DestroyOnAwake>();
		GameObject clip = New("DelayedClip");
		clip.AddComponent<AudioSource>().clip = AudioClip.Create("orgel", 2f);
		clip.AddComponent<FindPlayAndDestroyAudioClip>().playAfter = 1f;
		GameObject manager = Shape(New("SpriteMenagerCircles"), Color.white, 1);
		manager.renderer.sharedMaterial.mainTexture = new Texture2D(1024, 1024);
		manager.AddComponent<SpriteManager>();
		New("CircleSprite", null, 300, 1, 300).AddComponent<CircleSprite>();
		CircleTextureAndScale textures = New("CircleTextureAndScale").AddComponent<CircleTextureAndScale>();
		textures.XL = new Texture2D(256, 256);
		textures.XXXXL = new Texture2D(512, 512);
	}

	static void Collectible (Transform level, float x, float z) {
		Shape(Circle(New("Collectible", level), x, z, 30, "Collectible"), Color.red, 30).AddComponent<CollectibleMain>();
	}

	// A detonator: its colour and size on a "BG" child, four guns around it.
	static void Detonator (Transform level, float x, float z, bool rotates) {
		GameObject go = Circle(New(rotates ? "RotatingDetonator" : "Detonator", level), x, z, 1, "Detonator");
		// It wakes when the scene is built, so it finds the guns made after it.
		DetonatorMain detonator = go.AddComponent<DetonatorMain>();
		detonator.rotates = rotates;
		detonator.cycleDuration = 3f;
		detonator.rotationAngle = 90f;
		detonator.pause = 0.5f;
		detonator.circleCollection = circles;
		Shape(New("BG", go.transform), rotates ? new Color(0.9f, 0.4f, 0.1f) : new Color(0.8f, 0.1f, 0.2f), 64);
		for (int i = 0; i < 4; i++) {
			GameObject gun = New("Gun", go.transform, i == 0 ? 40 : i == 1 ? -40 : 0, 0, i == 2 ? 40 : i == 3 ? -40 : 0);
			Sprite(gun, "CircleWhite_18");
			gun.AddComponent<DetonatorGunMain>();
		}
	}

	static void Snap () {
		SnapMatrix snap = New("SnapMatrix").AddComponent<SnapMatrix>();
		snap.marker = marker;
		snap.markerBlue = markerBlue;
	}

	static GameObject New (string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A trigger sphere at (x, z) on its parent, size units across.
	static GameObject Circle (GameObject go, float x, float z, float size, string tag) {
		go.transform.localPosition = new Vector3(x, go.transform.localPosition.y, z);
		go.transform.localScale = Vector3.one * size;
		go.tag = tag;
		go.AddComponent<SphereCollider>().isTrigger = true;
		return go;
	}

	static GameObject Shape (GameObject go, Color color, float size) {
		go.transform.localScale = Vector3.one * size;
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat(color);
		return go;
	}

	static GameObject Body (GameObject go) {
		// A top-down game: nothing falls.
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		// The guns' impulse of 35 sends a projectile 350 pixels a second.
		body.mass = 0.1f;
		return go;
	}

	static tk2dSprite Sprite (GameObject go, string name) {
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.SetSprite(circles, name);
		return sprite;
	}

	static tk2dSpriteDefinition Def (string name, float width, float height) {
		return new tk2dSpriteDefinition { name = name, size = new Vector2(width, height) };
	}

	static Material Mat (Color color) {
		return new Material(Shader.Find("Diffuse")) { color = color };
	}
}
