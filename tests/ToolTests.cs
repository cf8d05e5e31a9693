/*
 * Drives the game through TestGame and checks each tool by what shows up in PlayerPrefs,
 * GUI.labels, the scene objects and the log. Taps and strokes go in as start-program commands, and
 * "frames n" steps the game between them; the order of those steps is what each test depends on.
 * Most tests call TestGame.Start first, so the statics and the log begin fresh. Each test ends
 * with NoExceptions, because a script exception is only logged and would otherwise pass unseen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 7, 10-16 and 18: level select, debug tools, level descriptions, menu, circles, sound, grid, helpers.
public class ToolTests
{
	// A GUI.Button rect's point, GUI y from the top.
	static void Gui (int x, int y)
	{
		// Converts GUI y to screen y: at the default height of 768, Gui(70, 30) taps (70, 738).
		TestGame.Tap(x, Screen.height - y);
	}

	// The level number that the level select shows, or null while it is hidden.
	static string Number ()
	{
		// The true flag also returns inactive children, so the label is found even while it is
		// hidden.
		GUIText text = TestGame.Find<LevelNumberMain>().GetComponentsInChildren<GUIText>(true)[0];
		return text.gameObject.activeSelf ? text.text : null;
	}

	// Runs in a fresh temp dir (with Assets/Script) as the working directory.
	static void InTempDir (Action action)
	{
		string old = Directory.GetCurrentDirectory();
		// The "N" format gives 32 hex digits with no hyphens, so each run gets its own folder.
		string dir = Path.Combine(Path.GetTempPath(), "tooltests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "Assets", "Script"));
		try {
			Directory.SetCurrentDirectory(dir);
			action();
		} finally {
			// The old working directory is restored before the delete, so the folder being removed
			// is no longer the current one.
			Directory.SetCurrentDirectory(old);
			Directory.Delete(dir, true);
		}
	}

	// Job 7: level select
	[Fact]
	public void LevelSelectJob ()
	{
		// In these checks a level's scene index is its number plus one: level 3 runs as scene 4.
		TestGame.Start();
		PlayerPrefs.SetInt("level", 3);
		TestGame.Do("load 3\nframes 110");
		// The tap at the bottom centre opens Game Center and leaves the level select hidden, so
		// Number is null.
		TestGame.Tap(512, 28);
		Assert.True(TestGame.Logged("Game Center shown"));
		Assert.Null(Number());
		TestGame.Tap(990, 30);
		Assert.Equal("3", Number());
		TestGame.Do("frames 40");
		// Forty frames after the tap the scene is unchanged, and the next ten load level 3.
		Assert.Equal(3, Application.loadedLevel);
		TestGame.Do("frames 10");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(3, LevelDATA.currentLevel);
		// Escape goes back to scene 1 and resets currentLevel to 0, but the reached level kept in
		// prefs stays at 3.
		TestGame.Do("key Escape\nframes 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, LevelDATA.currentLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		TestGame.NoExceptions();
	}

	/// <summary>
	/// Holds the arrows well past one step to show that the repeat is clamped at both ends.
	/// </summary>
	[Fact]
	public void LevelSelectStaysBetweenLevelOneAndTheReachedLevel ()
	{
		TestGame.Start();
		PlayerPrefs.SetInt("level", 2);
		TestGame.Do("load 2\nframes 110");
		Assert.False(LevelDATA.isLevelPossible(-1));
		// Held right repeats every half second but stops at the reached level 2.
		TestGame.Do("down 990 30\nframes 90\nup");
		Assert.Equal("2", Number());
		TestGame.Do("frames 50");
		Assert.Equal(2, LevelDATA.currentLevel);
		// Held left from level 2 stops at level 1.
		TestGame.Do("frames 110\ndown 34 34\nframes 90\nup");
		Assert.Equal("1", Number());
		TestGame.Do("frames 50");
		Assert.Equal(1, LevelDATA.currentLevel);
		Assert.Equal(2, Application.loadedLevel);
		TestGame.NoExceptions();
	}

	// Job 10: gesture tracker
	[Fact]
	public void GestureTrackerJob ()
	{
		TestGame.Start();
		// Tracking is turned on before the first frame, so the tracker exists from the splash
		// onward.
		GestureTrackerMain.isTracking = true;
		// The tracker starts in the splash; a stroke that misses, then one that clears level 1.
		TestGame.Do("frames 1\nload 2\nframes 5\nstroke 300 600 320 600 340 600 360 600\nframes 60\nstroke 420 384 440 384 460 384 480 384 500 384\nframes 200");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("gestureListsCount"));
		// Seven touches open the tracker panel on a fresh load of level 1.
		TestGame.Do("load 2\nframes 2\ntouches 7");
		Assert.True(GestureTrackerGUI.isVisible);
		Gui(70, 30);
		Assert.Contains("Loaded GestureListNr: 1/1 with 2 gestures.", GUI.labels);
		Gui(200, 30);
		Assert.Contains("Gesture Count: 2", GUI.labels);
		Gui(70, 80);
		Assert.StartsWith("Darawing Gesture Nr: 0. IsGood: False", GUI.labels.Single());
		Vector3[] line = GestureTrackerMain.lineRenderer.positions;
		Assert.True(GestureTrackerMain.lineRenderer.enabled);
		Assert.True(line.Length > 2);
		// Every point of the drawn line has y 5 and z 600; the first stroke ran along y 600, so
		// gesture 0 is the one that missed.
		Assert.All(line, p => Assert.Equal(new Vector2(5, 600), new Vector2(p.y, p.z)));
		Gui(330, 80);
		Assert.StartsWith("Darawing Gesture Nr: 1. IsGood: True", GUI.labels.Single());
		Gui(200, 80);
		Assert.StartsWith("Darawing Gesture Nr: 0.", GUI.labels.Single());
		// The taps on the panel were strokes too: Save stores them as list 2.
		Gui(460, 80);
		// The count goes from 1 to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("gestureListsCount"));
		// The first two presses leave list 1 in place; only the third deletes it.
		Gui(730, 30);
		Gui(730, 30);
		Assert.True(PlayerPrefs.HasKey("gestureList1"));
		Gui(730, 30);
		Assert.False(PlayerPrefs.HasKey("gestureList1"));
		TestGame.NoExceptions();
	}

	/// <summary>
	/// Drives the tracker's statics directly, without any frames, so each save and load can be
	/// checked on its own.
	/// </summary>
	[Fact]
	public void TrackerListsAreNumberedFromOneMarkTheLastGoodAndCycle ()
	{
		TestGame.Start();
		List<Vector2> points = new List<Vector2> { new Vector2(1, 2), new Vector2(3, 4) };
		// Not tracking: nothing is kept.
		GestureTrackerMain.AddGesture(0, points);
		GestureTrackerMain.SaveGestureList(true);
		Assert.False(PlayerPrefs.HasKey("gestureListsCount"));
		GestureTrackerMain.isTracking = GestureTrackerGUI.isVisible = true;
		GestureTrackerMain.SaveGestureList(true);
		// With tracking on, a save with no gestures still writes a count of 0.
		Assert.Equal(0, PlayerPrefs.GetInt("gestureListsCount"));
		LevelDATA.currentLevel = 1;
		GestureTrackerMain.AddGesture(1, points);
		GestureTrackerMain.AddGesture(2, points);
		// The true argument marks the list's last gesture good, so gesture 2 of list 1 is good and
		// gesture 1 is not.
		GestureTrackerMain.SaveGestureList(true);
		LevelDATA.currentLevel = 2;
		GestureTrackerMain.AddGesture(3, points);
		GestureTrackerMain.SaveGestureList();
		LevelDATA.currentLevel = 1;
		GestureTrackerMain.AddGesture(4, points);
		GestureTrackerMain.SaveGestureList();
		Assert.Equal(3, PlayerPrefs.GetInt("gestureListsCount"));
		// Lists are keyed from gestureList1, so there is no key 0.
		Assert.False(PlayerPrefs.HasKey("gestureList0"));
		Assert.Equal("Loaded GestureListNr: 1/3 with 2 gestures.", GestureTrackerMain.LoadNextList());
		Assert.Equal(new[] { false, true }, GestureTrackerMain.gListLevel.Select(g => g.isGood));
		Assert.Equal(points, GestureTrackerMain.gListLevel[0].points);
		// List 2 holds no level-1 stroke and is passed over; list 3's stroke is not marked good.
		Assert.Equal("Loaded GestureListNr: 3/3 with 1 gestures.", GestureTrackerMain.LoadNextList());
		Assert.False(GestureTrackerMain.gListLevel[0].isGood);
		// The first argument of AddGesture comes back as the gesture's time: 4 here.
		Assert.Equal(4f, GestureTrackerMain.gListLevel[0].time);
		// After list 3 the loader wraps back to list 1.
		Assert.Equal("Loaded GestureListNr: 1/3 with 2 gestures.", GestureTrackerMain.LoadNextList());
	}

	// Job 11: progress panel
	[Fact]
	public void ProgressPanelJob ()
	{
		TestGame.Start();
		PlayerPrefs.SetInt("level", 5);
		// Loading scene 6 deletes the saved level.
		TestGame.Do("load 6\nframes 1");
		Assert.False(PlayerPrefs.HasKey("level"));
		PlayerPrefs.SetInt("level", 5);
		// Four touches alone wipe the prefs but don't open the panel.
		TestGame.Do("touches 4");
		Assert.False(PlayerPrefs.HasKey("level"));
		Assert.False(DeleteProgressGUI.isVisible);
		// The sequence of 5, 8 and 4 touches opens the panel.
		TestGame.Do("touches 5\ntouches 8\ntouches 4");
		Assert.True(DeleteProgressGUI.isVisible);
		Gui(190, 30);
		Assert.Equal(58, PlayerPrefs.GetInt("level"));
		Gui(340, 30);
		Assert.Equal(25, PlayerPrefs.GetInt("level"));
		Assert.Contains("25 Unlocked!", GUI.labels);
		// Delete needs three presses: after two, the level is still 25.
		Gui(490, 30);
		Gui(490, 30);
		Assert.Equal(25, PlayerPrefs.GetInt("level"));
		Gui(490, 30);
		Assert.False(PlayerPrefs.HasKey("level"));
		Assert.Contains("Progress deleted!", GUI.labels);
		TestGame.NoExceptions();
	}

	// Job 12: level descriptions
	[Fact]
	public void LevelDescriptionJob ()
	{
		// Runs in a temp dir because the level XML is written and read under Assets/Script
		// relative to the working directory.
		InTempDir(() => {
			TestGame.Start();
			// A zigzag (steps with y) that bursts level 2's detonator and takes its collectible.
			TestGame.Do("load 3\nframes 5\nstroke 500 384 520 396 540 384 560 372 580 384 600 384\nframes 5");
			// The stroke is taken from the drop five frames in, while it is still the current
			// drop.
			Gesture stroke = TestGame.Find<MainGame>().currentDrop.gesture;
			TestGame.Do("frames 160");
			LevelDescription level = LevelsContainer.LoadXml().levels.Single();
			// Collectible at (892, 384) and obstacle at (212, 584), flattened to x, y pairs.
			Assert.Equal(new[] { 892f, 384f }, level.collectibles.SelectMany(c => new[] { c.x, c.y }));
			Assert.Equal(new[] { 212f, 584f }, level.obstacles.SelectMany(o => new[] { o.x, o.y }));
			// Rebuilding the good gesture from its stored strings must give back the drawn
			// stroke's start and vectors.
			Gesture good = GestureDescription.GestureFromStrings(level.goodGesture.vectorPoints, level.goodGesture.startPos);
			Assert.Equal(stroke.startPoint, good.startPoint);
			Assert.Equal(stroke.gVectors, good.gVectors);
			TestGame.NoExceptions();
		});
	}

	[Fact]
	public void MissingLevelsXmlLoadsAsNull ()
	{
		// The new folder has only an empty Assets/Script, so there is no file to read.
		InTempDir(() => Assert.Null(LevelsContainer.LoadXml()));
	}

	// Job 13: level menu
	[Fact]
	public void LevelMenuJob ()
	{
		TestGame.Start();
		TestGame.Do("load 5\nframes 1");
		LevelButtonMain[] buttons = TestGame.All<LevelButtonMain>();
		// The menu builds a 10 by 10 grid of buttons.
		Assert.Equal(100, buttons.Length);
		Vector3[] spots = buttons.Select(b => b.transform.localPosition).ToArray();
		// Both sides are sorted because FindObjectsOfType promises no order. For example, i = 23
		// gives (210, 1, 140): column 3 and row 2, spaced 70 apart, all at y 1.
		Assert.Equal(Enumerable.Range(0, 100).Select(i => new Vector3(i % 10 * 70, 1, i / 10 * 70)).OrderBy(v => v.z).ThenBy(v => v.x), spots.OrderBy(v => v.z).ThenBy(v => v.x));
		Assert.All(buttons, b => Assert.Equal("ButtonContainer", b.transform.parent.name));
		// More than 95 distinct colours among the 100 buttons.
		Assert.True(buttons.Select(b => b.renderer.material.color).Distinct().Count() > 95);
		TestGame.NoExceptions();
	}

	// Job 14: circle sprites
	[Fact]
	public void CircleSpritesJob ()
	{
		TestGame.Start();
		TestGame.Do("load 8\nframes 2");
		// No 27 px sprite: the closest, 28, stretched to 25.
		tk2dSprite circle = CircleFACTORY.Instance.GetCircle(25, Color.red).GetComponent<tk2dSprite>();
		Assert.Equal("CircleWhite_28", circle.CurrentSprite.name);
		// The sprite is 28 px, so it is scaled by 25/28, about 0.8929.
		Assert.Equal(25f / 28, circle.scale.x, 4);
		Assert.Equal(Color.red, circle.color);
		CircleTextureAndScale textures = TestGame.Find<CircleTextureAndScale>();
		Assert.Same(textures.XL, textures.GetTextureAndScale(100).circleTexture);
		// At 326 dpi the same size 100 picks the largest texture, scaled to 512.
		Host.SetScreen(1024, 768, 326);
		Assert.Same(textures.XXXXL, textures.GetTextureAndScale(100).circleTexture);
		Assert.Equal(512f, textures.GetTextureAndScale(100).circleScale);
		TestGame.NoExceptions();
	}

	[Fact]
	public void CircleFactoryTakesTheExactSizeElseTheClosest ()
	{
		TestGame.Start();
		TestGame.Do("frames 1");
		Func<float, CircleFACTORY.CircleType, tk2dSprite> get = (size, type) => CircleFACTORY.Instance.GetCircle(size, Color.white, "c", type).GetComponent<tk2dSprite>();
		// A size asks for the sprite 2 px larger.
		tk2dSprite exact = get(30, CircleFACTORY.CircleType.PLAIN_WHITE);
		// Size 30 asks for 32, which exists, so it is scaled by 30/32 = 0.9375.
		Assert.Equal("CircleWhite_32", exact.CurrentSprite.name);
		Assert.Equal(30f / 32, exact.scale.y, 4);
		// Sizes beyond either end clamp: 1000 gets the largest white sprite, 482, and 1 gets the
		// smallest, 8.
		Assert.Equal("CircleWhite_482", get(1000, CircleFACTORY.CircleType.PLAIN_WHITE).CurrentSprite.name);
		Assert.Equal("CircleWhite_8", get(1, CircleFACTORY.CircleType.PLAIN_WHITE).CurrentSprite.name);
		Assert.Equal("spiral1_122", get(120, CircleFACTORY.CircleType.SPIRAL).CurrentSprite.name);
		// Size 100 asks for 102; 88 is 14 away and 122 is 20 away, so 88 is taken.
		Assert.Equal("spiral1_88", get(100, CircleFACTORY.CircleType.SPIRAL).CurrentSprite.name);
		Assert.True(TestGame.Logged("pixelPerfect: True"));
	}

	// Job 15: sound
	[Fact]
	public void SoundJob ()
	{
		TestGame.Start();
		TestGame.Do("load 2\nframes 5");
		// A one-shot hit is found by its object name and a clip name starting with "hit".
		Func<AudioSource> shot = () => TestGame.All<AudioSource>().FirstOrDefault(a => a.name == "OneShotAudio" && a.clip.name.StartsWith("hit"));
		// Four strokes through the first collectible: their hit clips are picked from the list.
		HashSet<string> hits = new HashSet<string>();
		for (int i = 0; i < 4; i++) {
			TestGame.Do("stroke 612 200 612 220 612 240 612 260 612 280 612 300\nframes 30");
			hits.Add(shot().clip.name);
			TestGame.Do("frames 20");
		}
		// Four strokes give at least two different clips.
		Assert.True(hits.Count > 1);
		TestGame.Do("stroke 420 384 440 384 460 384 480 384 500 384\nframes 3");
		DropMain drop = TestGame.Find<MainGame>().currentDrop;
		AudioSource wind = drop.GetComponent<AudioSource>();
		Assert.Equal("wind", wind.clip.name);
		Assert.True(wind.loop && wind.isPlaying);
		GestureAudioFilter filter = drop.GetComponent<GestureAudioFilter>();
		Assert.True(filter.lpFilter.cutoffFrequency > 0);
		AudioSource hit = null;
		// Waits up to 30 frames for the clearing stroke's hit sound to appear.
		for (int i = 0; i < 30 && hit == null; i++) {
			TestGame.Do("frames 1");
			hit = shot();
		}
		Assert.True(hit.isPlaying);
		float moving = filter.lpFilter.cutoffFrequency;
		// The hit's object goes after its clip; the level is cleared: the filter closes; the drop
		// leaves the screen and its wind stops.
		TestGame.Do("frames 40");
		// Compared with == rather than Assert.Null, because a destroyed Unity object only equals
		// null through Unity's overloaded operator.
		Assert.True(hit == null);
		Assert.True(filter.lpFilter.cutoffFrequency < moving);
		Assert.Contains(TestGame.All<AudioSource>(), a => a.clip.name == "levelComplete");
		Assert.False(wind.isPlaying);
		TestGame.Do("load 8\nframes 59");
		AudioSource delayed = GameObject.Find("DelayedClip").audio;
		// The delayed clip is silent at frame 59 and is playing by frame 61; after 120 more frames
		// its object is gone.
		Assert.False(delayed.isPlaying);
		TestGame.Do("frames 2");
		Assert.True(delayed.isPlaying);
		TestGame.Do("frames 120");
		Assert.Null(GameObject.Find("DelayedClip"));
		TestGame.NoExceptions();
	}

	// Job 16: gesture grid
	[Fact]
	public void GestureGridJob ()
	{
		TestGame.Start();
		TestGame.Do("load 2\nframes 5\nstroke 300 150 325 170 350 190 375 210 400 230 425 250 450 265\nframes 1");
		Gesture gesture = TestGame.Find<MainGame>().currentDrop.gesture;
		// Snapping rounds each axis to a multiple of 12. For example, a raw y of 115 gives 115/12
		// ≈ 9.58, which rounds to 10 and snaps to 120.
		Vector2 raw = new Vector2(450, 265) - (Vector2)gesture.startPoint;
		Vector2 size = gesture.GetGestureSize(false);
		Assert.Equal(Mathf.Round(raw.x / 12) * 12, size.x, 3);
		Assert.Equal(Mathf.Round(raw.y / 12) * 12, size.y, 3);
		SnapMatrix snap = TestGame.Find<SnapMatrix>();
		Func<int> markers = () => TestGame.All<Transform>().Count(t => t.name.StartsWith("GridMarker"));
		// ShowGrid toggles: 86 × 65 = 5590 markers, then none, then all of them again.
		snap.SendMessage("ShowGrid");
		Assert.Equal(86 * 65, markers());
		snap.SendMessage("ShowGrid");
		Assert.Equal(0, markers());
		snap.SendMessage("ShowGrid");
		Assert.Equal(86 * 65, markers());
		TestGame.NoExceptions();
	}

	// Job 18: screen and camera helpers
	[Fact]
	public void HelpersJob ()
	{
		TestGame.Start();
		// Set to -1 so that the value 2 read later can only have been written by the helper.
		QualitySettings.antiAliasing = -1;
		// The splash's sound library is kept; the scene's copy goes.
		TestGame.Do("frames 1\nload 8\nframes 2");
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.Null(GameObject.Find("DestroyOnAwake"));
		Assert.Single(TestGame.All<SoundLIB>());
		Assert.Equal(new Vector3(512, 384, 0), GameObject.Find("CenteredSprite").transform.position);
		Assert.Equal(new Vector3(200, 79, 300), GameObject.Find("WhiteTrail").transform.position);
		Vector3 path = GameObject.Find("PathMover").transform.position;
		// A click on background button 3 swaps the material; the mask scales down under the click.
		Gui(50, 190);
		Assert.Equal(Color.red, GameObject.Find("BgPlane").renderer.sharedMaterial.color);
		MaskedTextureScaleAndPosition mask = TestGame.Find<MaskedTextureScaleAndPosition>();
		Assert.Equal(MaskedTextureScaleAndPosition.MaskState.SCALED_DOWN, mask.maskState);
		// At x 50 on a 1024-wide screen: (1 − 0.0488) × 44 − 43.5 ≈ −1.648.
		Assert.Equal((1 - 50f / 1024) * 44 - 43.5f, mask.renderer.material.GetTextureOffset("_Mask").x, 2);
		Camera cam = Camera.main;
		// A half-second blend, so 60 frames are enough for it to finish at identity.
		cam.GetComponent<CameraMatrixBlender>().BlendToMatrix(Matrix4x4.identity, 0.5f);
		cam.GetComponent<CameraFollow2D>().StartFollowing(GameObject.Find("TouchSphere").transform, Vector3.right);
		float camX = cam.transform.position.x;
		TestGame.Do("frames 60");
		Assert.Equal(Matrix4x4.identity, cam.projectionMatrix);
		Assert.True(cam.transform.position.x > camX);
		Assert.NotEqual(path, GameObject.Find("PathMover").transform.position);
		Transform level = GameObject.Find("LevelConstruction").transform, bg = GameObject.Find("BgPlane").transform;
		Vector3 levelAt = level.position, bgAt = bg.position;
		VideoHelper.MoveLevelConstruction();
		VideoHelper.MoveBg();
		// Each helper call toggles: the first moves its object 10000 along x, and the second puts
		// it back.
		Assert.Equal(levelAt.x + 10000, level.position.x);
		Assert.Equal(bgAt.x + 10000, bg.position.x);
		VideoHelper.MoveLevelConstruction();
		VideoHelper.MoveBg();
		Assert.Equal(levelAt, level.position);
		Assert.Equal(bgAt, bg.position);
		Renderer top = GameObject.Find("BgPlaneTop").renderer;
		top.enabled = bg.renderer.enabled = false;
		cam.GetComponent<ZeroCamMain>().SetBgPlaneVisible();
		Assert.True(top.enabled && bg.renderer.enabled);
		// The touch sphere's copies stay a screen above and below it; the adapters pass on colour and scale.
		GameObject.Find("TouchSphere").transform.localPosition = new Vector3(250, 1, 100);
		foreach (tk2dAnimationAdapter adapter in TestGame.All<tk2dAnimationAdapter>()) {
			adapter.color = Color.blue;
			adapter.scale = Vector3.one * 2;
		}
		TestGame.Do("frames 1");
		// The copies sit one screen height of 768 away: 100 + 768 = 868 and 100 − 768 = −668.
		Assert.Equal(new Vector3(250, 1, 868), GameObject.Find("TouchSphereUp").transform.localPosition);
		Assert.Equal(new Vector3(250, 1, -668), GameObject.Find("TouchSphereDown").transform.localPosition);
		tk2dSprite animated = GameObject.Find("AnimatedSprite").GetComponent<tk2dSprite>();
		Assert.Equal(new[] { Color.blue, Color.blue }, new[] { animated.color, GameObject.Find("AnimatedText").GetComponent<tk2dTextMesh>().color });
		Assert.Equal(Vector3.one * 2, animated.scale);
		// The drop's trail goes with it.
		TestGame.Do("load 2\nframes 2\nstroke 300 500 320 500 340 500 360 500 380 500\nframes 10");
		Transform drop = TestGame.Find<DropMain>().transform;
		// The trail sits half a unit above the drop.
		Assert.Equal(drop.position + new Vector3(0, 0.5f, 0), drop.GetComponentsInChildren<TimedTrailRenderer>().Single().transform.position);
		// Checked here because Start clears the log for the wide-screen run.
		TestGame.NoExceptions();
		// On a wide 640-high screen the plane widens and the sprite is made pixel perfect.
		TestGame.Start(1136, 640);
		TestGame.Do("load 8\nframes 1");
		// 1136/640 × 75 = 133.125.
		Assert.Equal(1136f / 640 * 75, GameObject.Find("BgPlane").transform.localScale.x, 3);
		// 384/320 = 1.2, the ratio of 768 to 640.
		Assert.Equal(384f / 320, GameObject.Find("PixelPerfectSprite").GetComponent<tk2dSprite>().scale.x, 4);
		TestGame.NoExceptions();
	}
}
