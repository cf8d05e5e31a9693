/*
 * Plays the game through TestGame's text commands (frames, load, stroke, down, up, taps) and
 * Host.Step, then checks the scenes loaded, the objects found and the static LevelManager,
 * LevelDATA, PlayerPrefs and achievement state. Line and Round turn geometry into stroke commands,
 * and Until steps frames up to a limit where timing varies. The later facts set the shared statics
 * directly to pin single rules: completion, level wrapping, the perfect-run streak, the pool and
 * ratio-dependent obstacles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1-6, 8 and 9 through the start, then the rules they rest on.
public class PlayTests
{
	// Rightwards across the middle: clears level 1 and level 3, sets off level 2's detonators.
	static readonly string Right = Line(150, 384, 20, 0, 10);

	/// <summary>
	/// Emits steps + 1 points, the i-th at (x + dx·i, y + dy·i); Right's 11 points run from (150,
	/// 384) to (350, 384).
	/// </summary>
	static string Line (int x, int y, int dx, int dy, int steps)
	{
		return "stroke" + string.Concat(Enumerable.Range(0, steps + 1).Select(i => " " + (x + dx * i) + " " + (y + dy * i)));
	}

	// A closed round stroke of radius 100 in 5-degree steps; the first point twice, as a held finger.
	static string Round (int cx, int cy)
	{
		// i runs 0 to 72, so the angles cover 0 to 360 degrees and, after rounding, the stroke
		// ends on (cx + 100, cy), its first point.
		return "stroke " + (cx + 100) + " " + cy + string.Concat(Enumerable.Range(0, 73).Select(i =>
			" " + Mathf.RoundToInt(cx + 100 * Mathf.Cos(i * 5 * Mathf.Deg2Rad)) + " " + Mathf.RoundToInt(cy + 100 * Mathf.Sin(i * 5 * Mathf.Deg2Rad))));
	}

	static void Until (System.Func<bool> done)
	{
		// At most 900 frames, ending as soon as done holds; the assert then fails a condition
		// never reached instead of stepping forever.
		for (int i = 0; i < 900 && !done(); i++)
			Host.Step();
		Assert.True(done());
	}

	// Job 1: start-up
	[Fact]
	public void SplashLoadsTheReachedLevel ()
	{
		TestGame.Start();
		// The splash still holds scene 0 after 183 frames and has loaded scene 1, level zero,
		// within ten more.
		TestGame.Do("frames 183");
		Assert.Equal(0, Application.loadedLevel);
		TestGame.Do("frames 10");
		Assert.Equal(1, Application.loadedLevel);
		TestGame.Start();
		TestGame.Do("frames 100");
		// Saved 100 frames into the splash yet still used, so the reached level is read after
		// that; level 2 is scene 3.
		PlayerPrefs.SetInt("level", 2);
		TestGame.Do("frames 100");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, LevelDATA.currentLevel);
		// The 0.5 s start loads it then, not before.
		TestGame.Do("load LoadReached\nframes 29");
		Assert.Equal(7, Application.loadedLevel);
		TestGame.Do("frames 2");
		Assert.Equal(3, Application.loadedLevel);
		TestGame.NoExceptions();
	}

	// Job 2: level zero, the start screen
	[Fact]
	public void LevelZeroStrokeStartsTheGame ()
	{
		TestGame.Start();
		// Begun on the obstacle: no drop.
		TestGame.Do("frames 200\nstroke 512 614 600 614 700 614\nframes 5");
		Assert.Null(TestGame.Find<DropMain>());
		// From (200, 384) rightwards in 12 steps of 20, ending at (440, 384).
		TestGame.Do(Line(200, 384, 20, 0, 12) + "\nframes 10");
		Assert.Equal(StartScreenBlekMain.ScreenState.OPEN, TestGame.Find<StartScreenBlekMain>().screenState);
		CollectibleMain start = TestGame.Find<CollectibleMain>();
		// The start collectible sits at world x 840 to 870, past the stroke's end, and the drop
		// reaches it within 30 frames.
		Assert.InRange(start.transform.position.x, 840, 870);
		Assert.Equal(384, start.transform.position.z, 1);
		Assert.Equal(DropMain.DropState.MovingGesture, TestGame.Find<DropMain>().dropState);
		TestGame.Do("frames 30");
		Assert.True(start.isCollected());
		TestGame.Do("frames 120");
		// 120 frames after collecting, scene 2 (level 1) is loaded and level 1 is saved as both
		// reached and last played.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelLastPlayed"));
		TestGame.NoExceptions();
	}

	// Job 3: play a level
	[Fact]
	public void StrokeOnALevelPlaysAndClearsIt ()
	{
		TestGame.Start();
		TestGame.Do("load 2\nframes 160");
		Renderer hand = GameObject.Find("SwipeHand").renderer;
		Assert.True(hand.enabled);
		// Up through the first collectible only: the hint hides while the drop moves.
		TestGame.Do(Line(612, 150, 0, 20, 8) + "\nframes 12");
		Assert.Equal(1, TestGame.All<CollectibleMain>().Count(c => c.isCollected()));
		Assert.False(hand.enabled);
		TestGame.Do("frames 100");
		Assert.Null(TestGame.Find<DropMain>());
		Assert.True(hand.enabled);
		// A new stroke resets the level, then clears it.
		TestGame.Do(Right);
		// Checked straight after the stroke command, before more frames: the earlier collectible
		// is already uncollected.
		Assert.Equal(0, TestGame.All<CollectibleMain>().Count(c => c.isCollected()));
		TestGame.Do("frames 30");
		Assert.True(LevelManager.IsCompleted());
		TestGame.Do("frames 120");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		// Level 2: up into the obstacle, which kills the drop before it leaves the screen.
		TestGame.Do(Line(212, 300, 0, 20, 5) + "\nframes 16");
		Assert.Null(TestGame.Find<DropMain>());
		// Cleared: the obstacle's circle scales away.
		ObstacleMain obstacle = TestGame.Find<ObstacleMain>();
		// The obstacle's own frontCircle is picked out by sharing the obstacle's x.
		tk2dSprite circle = TestGame.All<tk2dSprite>().First(s => s.name == "frontCircle" && s.transform.position.x == obstacle.transform.position.x);
		TestGame.Do(Right);
		// The collider goes off once the obstacle is cleared; the circle's scale-away then ends
		// within 90 frames.
		Until(() => !obstacle.collider.enabled);
		TestGame.Do("frames 90");
		Assert.Equal(Vector3.zero, circle.scale);
		TestGame.Do("frames 30");
		Assert.Equal(4, Application.loadedLevel);
		TestGame.NoExceptions();
	}

	// Job 4: detonators
	[Fact]
	public void DetonatorsChainAndReset ()
	{
		TestGame.Start();
		TestGame.Do("load 3");
		Transform rotating = GameObject.Find("RotatingDetonator").transform;
		Quaternion turn = rotating.rotation;
		TestGame.Do(Right + "\nframes 25");
		Assert.Equal(1, LevelManager.detonatorsHit);
		Assert.NotEqual(turn, rotating.rotation);
		DetonatorProjectileMain[] shot = TestGame.All<DetonatorProjectileMain>();
		// One hit fires four projectiles, and the rotating detonator has turned.
		Assert.Equal(4, shot.Length);
		// A new stroke resets them before the chain goes on.
		TestGame.Do("down 150 384\nframes 1");
		Assert.Equal(0, LevelManager.detonatorsHit);
		Assert.False(TestGame.Find<DetonatorManager>().HasActiveProjectile());
		TestGame.Do(Right + "\nframes 60");
		// The first burst's projectiles come back from the pool; one sets off the other detonator.
		Assert.Equal(2, LevelManager.detonatorsHit);
		Assert.Equal(8, TestGame.All<DetonatorProjectileMain>().Length);
		// Assert.Subset checks that the first four projectiles are among the eight now present.
		Assert.Subset(TestGame.All<DetonatorProjectileMain>().ToHashSet(), shot.ToHashSet());
		Until(() => !TestGame.Find<DetonatorManager>().HasActiveProjectile());
		Assert.True(TestGame.Logged("Offscreen"));
		TestGame.NoExceptions();
	}

	// Job 5: portals
	[Fact]
	public void RoundStrokeMakesAPortal ()
	{
		TestGame.Start();
		TestGame.Do("load 3\nframes 40\n" + Round(800, 150) + "\nframes 5");
		PortalMain drawn = TestGame.All<PortalMain>().Single(p => !p.fixedPortal);
		Assert.Equal(800, drawn.transform.position.x, 0);
		// Left into the fixed portal, out of the drawn one.
		TestGame.Do(Line(460, 184, -20, 0, 5) + "\nframes 12");
		// Leftwards from (460, 184) to (360, 184); 12 frames on, the drop is out near the drawn
		// portal, at x 600 to 800.
		Assert.InRange(TestGame.Find<DropMain>().transform.position.x, 600, 800);
		// Two at most, the fixed one counted.
		TestGame.Do(Round(400, 600) + "\nframes 5");
		Assert.Equal(2, TestGame.All<PortalMain>().Length);
		TestGame.Tap(800, 150);
		TestGame.Tap(212, 184);
		TestGame.Do("frames 20");
		// After tapping the drawn portal's centre and (212, 184), only the fixed portal is left.
		Assert.True(TestGame.All<PortalMain>().Single().fixedPortal);
		TestGame.NoExceptions();
	}

	// Job 6: reflectors
	[Fact]
	public void SquareStrokeMakesAReflector ()
	{
		TestGame.Start();
		// A square from (400, 100) to (600, 300), its first point doubled and ending 5 short of
		// its start.
		TestGame.Do("load 2\nframes 5\nstroke 400 100 400 100 450 100 500 100 550 100 600 100 600 150 600 200 600 250 600 300 550 300 500 300 450 300 400 300 400 250 400 200 400 150 400 105\nframes 2");
		Assert.Single(TestGame.All<Reflector>());
		TestGame.Do(Line(100, 200, 20, 0, 5) + "\nframes 25");
		DropMain drop = TestGame.All<DropMain>().Single(d => d.dropState == DropMain.DropState.MovingGesture);
		float x = drop.transform.position.x;
		TestGame.Do("frames 5");
		// The drop went right towards x 400 and now moves left before reaching it: the reflector's
		// side turned it back.
		Assert.True(drop.transform.position.x < x && x < 400);
		TestGame.Tap(500, 200);
		TestGame.Do("frames 2");
		Assert.Empty(TestGame.All<Reflector>());
		TestGame.NoExceptions();
	}

	// Job 8: perfect-run achievements
	[Fact]
	public void PerfectLevelsEarnTheStreakAchievement ()
	{
		TestGame.Start();
		PlayerPrefs.SetInt("level", 1);
		TestGame.Do("frames 200");
		for (int level = 1; level <= 2; level++) {
			TestGame.Do(Right);
			// Each cleared level loads the next scene and adds one to the streak.
			Until(() => Application.loadedLevel == level + 2);
			Assert.Equal(level, PerfectRunTracker.Instance.perfectLevelsCount);
		}
		TestGame.Do(Right + "\nframes 800");
		// After the last level, a tap at (512, 234) returns to scene 1; the third perfect level
		// completes perfect_3.
		TestGame.Tap(512, 234);
		TestGame.Do("frames 30");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(3, PerfectRunTracker.Instance.perfectLevelsCount);
		Assert.Equal(100, AchievementsDATA.achievements["perfect_3"]);
		TestGame.NoExceptions();
	}

	// Job 9: last level
	[Fact]
	public void LastLevelEndsOnTheThankYouScreen ()
	{
		TestGame.Start();
		TestGame.Do("load 4\nframes 5\n" + Right);
		DropMain drop = TestGame.Find<DropMain>();
		// Waits for the drop to turn black, then 620 frames for it to settle on the hole.
		Until(() => drop.renderer.material.color == Color.black);
		Transform hole = GameObject.Find("LastHole").transform, cam = Camera.main.transform;
		TestGame.Do("frames 620");
		Assert.Equal(hole.position.x, drop.transform.position.x, 1);
		Assert.Equal(hole.position.z, drop.transform.position.z, 1);
		TestGame.Do("frames 100");
		Assert.Equal(hole.position.x, cam.position.x, 1);
		Assert.Equal(hole.position.z, cam.position.z, 1);
		LastLevelMain last = TestGame.Find<LastLevelMain>();
		Assert.True(last.bgPlane.renderer.enabled);
		Assert.Equal(1, last.thankyou.GetComponent<tk2dSprite>().color.a, 2);
		TestGame.Do("frames 40");
		foreach (Transform part in new[] { last.bgPlane, last.thankyou, last.whiteCircle })
		{
			// Each part must lie within half a 1024 by 768 screen of the camera.
			Assert.InRange(part.position.x - cam.position.x, -512, 512);
			Assert.InRange(part.position.z - cam.position.z, -384, 384);
		}
		TestGame.Tap(512, 234);
		TestGame.Do("frames 30");
		Assert.Equal(1, Application.loadedLevel);
		// Finishing the game goes back to scene 1, with currentLevel reset to 0.
		Assert.Equal(0, LevelDATA.currentLevel);
		TestGame.NoExceptions();
	}

	[Fact]
	public void HeldLevelSelectArrowIsNoStroke ()
	{
		TestGame.Start();
		PlayerPrefs.SetInt("level", 2);
		// Level 1 is played once, collecting one item, then a press at (990, 30) is held for 60
		// frames.
		TestGame.Do("load 2\nframes 110\n" + Line(612, 150, 0, 20, 8) + "\nframes 100\ndown 990 30\nframes 60");
		Assert.Null(TestGame.Find<DropMain>());
		Assert.Equal(1, TestGame.All<CollectibleMain>().Count(c => c.isCollected()));
	}

	[Fact]
	public void LevelCompletesWithEveryCollectibleAndDetonator ()
	{
		LevelManager.isZeroLvl = true;
		LevelManager.collectiblesCollected = 1;
		// On level zero one collectible is enough, whatever the other counts.
		Assert.True(LevelManager.IsCompleted());
		LevelManager.collectiblesCollected = 0;
		Assert.False(LevelManager.IsCompleted());
		LevelManager.isZeroLvl = false;
		LevelManager.collectiblesCount = LevelManager.collectiblesCollected = 2;
		LevelManager.detonatorsCount = 2;
		LevelManager.detonatorsHit = 1;
		// Elsewhere every collectible and every detonator must be done: one short of either fails.
		Assert.False(LevelManager.IsCompleted());
		LevelManager.detonatorsHit = 2;
		Assert.True(LevelManager.IsCompleted());
		LevelManager.collectiblesCollected = 1;
		Assert.False(LevelManager.IsCompleted());
	}

	[Fact]
	public void NextLevelWrapsAndOnlyReachedLevelsArePossible ()
	{
		TestGame.Start();
		LevelDATA.currentLevel = 2;
		// Reading nextLevel also moves currentLevel: from 2 it gives scene 4 and level 3, and from
		// 3 it wraps to level 0, scene 1.
		Assert.Equal(4, LevelDATA.nextLevel);
		Assert.Equal(3, LevelDATA.currentLevel);
		Assert.Equal(1, LevelDATA.nextLevel);
		Assert.Equal(0, LevelDATA.currentLevel);
		PlayerPrefs.SetInt("level", 2);
		LevelDATA.currentLevel = 1;
		// With level 2 reached, at level 1 a step of 1 is allowed, while -1 and 2 are not.
		Assert.False(LevelDATA.isLevelPossible(-1));
		Assert.True(LevelDATA.isLevelPossible(1));
		Assert.False(LevelDATA.isLevelPossible(2));
		PlayerPrefs.SetInt("level", 9);
		LevelDATA.currentLevel = 3;
		// At level 3, the last, 0 passes and 1 does not, though 9 are reached.
		Assert.True(LevelDATA.isLevelPossible(0));
		Assert.False(LevelDATA.isLevelPossible(1));
		// More levels saved than there are: the last level loads.
		PlayerPrefs.SetInt("level", 58);
		LevelDATA.LoadReachedLevel();
		TestGame.Do("frames 1");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void StreakResetsAndMissedAchievementsAreCaughtUp ()
	{
		TestGame.Start();
		TestGame.Do("frames 2");
		PerfectRunTracker tracker = PerfectRunTracker.Instance;
		tracker.perfectLevelsCount = 2;
		tracker.SubmitGesture();
		tracker.SubmitGesture();
		TestGame.Do("load 2");
		// Two gestures on one level end the streak: after loading the next level the count is 0
		// and perfect_3 is not given.
		Assert.Equal(0, tracker.perfectLevelsCount);
		Assert.Equal(0, AchievementsDATA.achievements["perfect_3"]);
		AchievementsDATA.achievements["perfect_5"] = 100;
		tracker.Init();
		// Init awards perfect_3 because the higher perfect_5 is already complete, but not
		// perfect_10.
		Assert.Equal(100, AchievementsDATA.achievements["perfect_3"]);
		Assert.Equal(0, AchievementsDATA.achievements["perfect_10"]);
	}

	[Fact]
	public void PoolMakesACopyWhenNoneIsFreeAndDropsDestroyedOnes ()
	{
		TestGame.Start();
		GameObject a = PoolManager.Spawn("GridMarker");
		Assert.NotSame(a, PoolManager.Spawn("GridMarker"));
		PoolManager.Despawn(a);
		TestGame.Do("load 2");
		// a, despawned before the scene change, is not handed out again after it.
		Assert.NotSame(a, PoolManager.Spawn("GridMarker"));
	}

	[Fact]
	public void TooShortStrokesAndTwoFrameTapsDontBlockTheNextStroke ()
	{
		TestGame.Start();
		// Too short: its drop dies; a tap that ends before the drop is made: no drop.
		TestGame.Do("load 2\nframes 2\nstroke 300 100 300 100 310 100 320 100\nframes 2\ndown 300 600\nup\nframes 2");
		Assert.Null(TestGame.Find<DropMain>());
		TestGame.Do(Line(300, 600, 20, 0, 5));
		DropMain drop = TestGame.Find<DropMain>();
		float x = drop.transform.position.x;
		TestGame.Do("frames 5");
		Assert.True(drop.transform.position.x > x);
		TestGame.NoExceptions();
	}

	static bool ObstacleStays (int width, int height, bool wideFlag)
	{
		// Screen size sets the ratio; the flags are set before one Step, and the SphereCollider's
		// presence tells whether the obstacle stayed.
		TestGame.Start(width, height);
		TestGame.Do("load 3");
		ObstacleMain obstacle = TestGame.Find<ObstacleMain>();
		obstacle.removeIfRatio169 = wideFlag;
		obstacle.removeIfRatio43 = !wideFlag;
		Host.Step();
		return obstacle.GetComponent<SphereCollider>() != null;
	}

	[Fact]
	public void ObstacleFlaggedForARatioGoesOnlyOnThatRatio ()
	{
		// 1024 by 768 is 4:3 and 1136 by 640 about 16:9: each flag removes the obstacle only on
		// its own ratio.
		Assert.True(ObstacleStays(1024, 768, true));
		Assert.False(ObstacleStays(1136, 640, true));
		Assert.False(ObstacleStays(1024, 768, false));
		Assert.True(ObstacleStays(1136, 640, false));
	}
}
