/*
 * Runs the first level. Start seeds the saved level key, places the background, opens the start
 * screen, sets up the level manager and registers a tap recognizer and a draw-gesture recognizer
 * with TouchKit. A draw gesture that begins while the game waits for input spawns a pooled drop
 * one frame later and wires its events. The first such drop also opens the start screen and shows
 * the start collectible. Taps remove reflectors and portals under the finger. When the manager
 * raises GameStartedEvent, the draw recognizer is removed, the screen fades to white and the next
 * level loads with progress saved to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelZeroMain : MonoBehaviour
{
	public static bool DEBUGGING = true;
	
	public Transform drop;

	public Gesture goodGesture;

	private DrawGestureRecognizer gestureRecognizer;
	private TKTapRecognizer tapRecognizer;

	private GameState gameState;

	private int lastSetGesturePoint;

	public List<DropMain> dropList;
	public DropMain currentDrop;

	/// <summary>
	/// dropCount rises when a drop spawns, and touchCount rises only on a gesture end while it is
	/// behind dropCount. Equal counts mean no spawned drop is still waiting for its gesture to end.
	/// </summary>
	public int touchCount;
	public int dropCount;


	public LevelZeroManager levelManager;
	public PortalManager portalManager;

	public StartScreenBlekMain startScreen;
	/// <summary>
	/// Set when a gesture begins on a tagged game item, and cleared at that gesture's end; while
	/// set, new gestures spawn no drops.
	/// </summary>
	private bool toucedGameItem;

	public GameObject fPlane;
	private GameObject frontPlane;

	private bool showNextLevelButton;

	public enum GameState
	{
		WaitForInput,
		ReceivingGesture,
		LevelClearedAnimation,
		LoadingNextLevel,
	}

	void Awake()
	{
			Destroy(GameObject.Find("LevelSelectPrefab"));
	}

	void Start()
	{
		// Seeds the key with 0 on first run so later reads of "level" find a value.
		if (!PlayerPrefs.HasKey("level"))
		{
			PlayerPrefs.SetInt("level", 0);
		}

		touchCount = 0;
		dropCount = 0;

		dropList = new List<DropMain>();

		gameState = GameState.WaitForInput;
		
		SetUpBg();

		// Needs an object named StartScreenBlek in the scene, or GetComponentInChildren is called
		// on null.
		startScreen = GameObject.Find("StartScreenBlek").GetComponentInChildren<StartScreenBlekMain>();
		startScreen.Show();

		levelManager = gameObject.GetComponent<LevelZeroManager>();
		// The manager's own Start also calls SetupLevel, so the level is set up a second time
		// there.
		levelManager.SetupLevel();
		levelManager.GameStartedEvent += GameStartedHandler;

		portalManager = gameObject.GetComponent<PortalManager>();

		tapRecognizer = new TKTapRecognizer();
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			tapRecognizer.numberOfTouchesRequired = 1;
		tapRecognizer.gestureRecognizedEvent += (r)=> 
		{
			HandleTap(r);
		};
		TouchKit.addGestureRecognizer(tapRecognizer);
		
		gestureRecognizer = new DrawGestureRecognizer();
		gestureRecognizer.beganEvent += GestureStartHandler;
		gestureRecognizer.endedEvent +=GestureEndHandler;
		
		TouchKit.addGestureRecognizer(gestureRecognizer);
	}

	void OnDestroy()
	{
		// The touch system is shared, so its recognizers leave with this script.
		TouchKit.removeGestureRecognizer(tapRecognizer);
		TouchKit.removeGestureRecognizer(gestureRecognizer);
	}
	
	private void SetUpBg()
	{
		GameObject.Find("BgPlane").transform.position = new Vector3(ScreenHelper.Instance.screenRatio*ScreenHelper.Instance.CAMERA_SIZE, 0, ScreenHelper.Instance.CAMERA_SIZE);
	}

	private void GestureStartHandler(TKTouch touch)
	{
		// A drop starts only while waiting for input, with every earlier drop's gesture ended and
		// no game item under the current touch.
		if (gameState == GameState.WaitForInput && touchCount == dropCount && !toucedGameItem)
		{
			StartCoroutine(StartReceivingGesture(touch));

			levelManager.ResetLevel();
		}
	}

	private IEnumerator StartReceivingGesture(TKTouch _touch)
	{
		// Unhooks the previous drop so only the newest drop reports obstacle and portal events
		// here.
		DetachCurrentDrop();

		Vector3 _firstPoint = new Vector3(_touch.position.x, _touch.position.y, 0);

		// The first point is taken before this one-frame wait, and the touch phase is read after
		// it.
		yield return null;

		// A touch that ended during the wait spawns no drop, so the two counts stay in step.
		if (_touch.phase == TouchPhase.Ended)
			yield break;
		
		Ray ray = Camera.main.ScreenPointToRay(_firstPoint);
		RaycastHit hit;
		// A touch that begins on a tagged item spawns no drop, so dropCount stays unchanged and
		// the counts stay equal.
		if (Physics.Raycast(ray, out hit, 2000.0f)) 
		{
			if (hit.transform.tag == "Collectible" || hit.transform.tag == "Obstacle" || hit.transform.tag == "Reflector" || hit.transform.tag == "Portal")
			{
				toucedGameItem = true;
				// Only runs while a gesture is being received; the start collectible is hidden,
				// the start screen closed and the state returned to WaitForInput.
				if (gameState != GameState.WaitForInput)
				{
					HideStartCollectible();
					startScreen.Close(_touch);
					gameState = GameState.WaitForInput;
				}

				yield break;
			}
		}
		
		dropCount ++;

		currentDrop = PoolManager.Spawn("DropLevelZero").GetComponent<DropMain>();
		currentDrop.ObstacleHitEvent += ObstacleHitHandler;
		currentDrop.BecamePortalEvent += BecamePortalHandler;
		currentDrop.PortalEnterEvent += PortalEnterEvent;

		currentDrop.Restart(_touch);

		// Opens the start screen only while it is closed and the game is still waiting for input.
		if (gameState == GameState.WaitForInput && startScreen.screenState == StartScreenBlekMain.ScreenState.CLOSED)
		{
			ShowStartCollectible(_firstPoint);
			startScreen.Open(_touch);
		}

		dropList.Add(currentDrop);
		
		// GestureStartHandler ignores new gestures until GestureEndHandler puts the state back to
		// WaitForInput.
		gameState = GameState.ReceivingGesture;
	}
	
	private void GestureEndHandler(TKTouch touch)
	{
		if (toucedGameItem)
		{
			toucedGameItem = false;
		}

		// Example: a spawned drop leaves dropCount 1 and touchCount 0, so the end raises
		// touchCount to 1. A touch on a game item left both at 0, so nothing changes.
		if (touchCount < dropCount)
		{
			touchCount++;
		}

		gameState = GameState.WaitForInput;

		// A drop that has not yet received a gesture closes the start screen and hides the start
		// collectible again.
		if (currentDrop != null && !currentDrop.GestureReceived())
		{
			HideStartCollectible();
			startScreen.Close(touch);
		}
		

	}

	private void HandleTap(TKTapRecognizer r)
	{
		Vector3 _firstPoint = (Vector3)r.touchLocation();
		Ray ray = Camera.main.ScreenPointToRay(_firstPoint);
		// RaycastAll handles every collider along the ray within 3100 units, so a reflector and a
		// portal lying behind each other are both handled by one tap.
		RaycastHit[] hits = Physics.RaycastAll(ray, 3100f);

		foreach (RaycastHit hit in hits)
			{
				if (hit.collider.tag == "Reflector")
				{
					hit.transform.gameObject.GetComponent<Reflector>().Die();
				}
				else if (hit.collider.tag == "Portal")
				{
					Debug.Log("portal tap");
					portalManager.RemovePortal(hit.transform.gameObject.GetComponent<PortalMain>());
				}
			}
	}

	private IEnumerator LevelCleared()
	{
		// Dropping the draw recognizer stops new drops from spawning during the clear animation
		// and the level load.
		if (gestureRecognizer != null)
		{
			TouchKit.removeGestureRecognizer(gestureRecognizer);
			gestureRecognizer = null;
		}
		
		gameState = GameState.LevelClearedAnimation;

		levelManager.LevelCleared();

		// The white fade runs during the 1.5 second wait, and only then does the state move on to
		// LoadingNextLevel.
		ScreenFade.Fade(Color.white, 0f, 1f, 0.5f, 1.2f, false);
		yield return new WaitForSeconds(1.5f);
		gameState = GameState.LoadingNextLevel;

		StartCoroutine("LoadNextLevel");
	}

	private void ObstacleHitHandler()
	{
	}


	private void BecamePortalHandler(DropMain _drop)
	{
		// The drop that turns into a portal stops forwarding portal entries before the portal
		// manager takes it over.
		currentDrop.PortalEnterEvent -= PortalEnterEvent;
		portalManager.CreatePortal(_drop);
	}

	private void PortalEnterEvent(PortalMain _portal, DropMain _drop)
	{
		Debug.Log("PortalEnterEvent+++");
		portalManager.HandlePortalEnter(_portal, _drop);
	}

	private void GameStartedHandler()
	{
		StartCoroutine(LevelCleared());
	}

	private IEnumerator LoadNextLevel()
	{
		yield return new WaitForSeconds(0.2f);
		// The load request is made first, and the current level is then written as both the
		// reached and the last-played level.
		Application.LoadLevel(LevelDATA.nextLevel);

		PlayerPrefs.SetInt("level", LevelDATA.currentLevel);
		PlayerPrefs.SetInt("levelLastPlayed", LevelDATA.currentLevel);
		PlayerPrefs.Save();
	}

	private IEnumerator LoadNextLevelNow()
	{
		// Same steps as LoadNextLevel with a shorter 0.1 second wait.
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel(LevelDATA.nextLevel);

		PlayerPrefs.SetInt("level", LevelDATA.currentLevel);
		PlayerPrefs.SetInt("levelLastPlayed", LevelDATA.currentLevel);
		PlayerPrefs.Save();
	}

	private void ShowStartCollectible(Vector3 gestureStartPoint)
	{
		float startX;
		// The collectible goes to the far side of the gesture. With a screen width of 1000, a
		// start at x 300 is below 550, so startX becomes 850; a start at x 700 gives 150.
		if (gestureStartPoint.x < Screen.width*0.55f)
		{
			startX = Mathf.Round(Screen.width*0.85f);
		}
		else
		{
			startX = Mathf.Round(Screen.width*0.15f);
		}

		levelManager.ShowStartCollectible(ScreenHelper.Instance.ScreenPosToCamPos(startX, gestureStartPoint.y));
	}

	private void HideStartCollectible()
	{
		levelManager.HideStartCollectible();
	}

	private void DetachCurrentDrop()
	{
		// Unity's bool conversion is false for a null or destroyed drop, so the first gesture has
		// nothing to detach.
		if (currentDrop)
		{
			currentDrop.ObstacleHitEvent -= ObstacleHitHandler;
			currentDrop.BecamePortalEvent -= BecamePortalHandler;
			currentDrop.PortalEnterEvent -= PortalEnterEvent;
			
			currentDrop.DetachFromCurrent();

		}
	}

}
