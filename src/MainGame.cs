using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainGame : MonoBehaviour
{
	public static bool DEBUGGING = true;

	private DrawGestureRecognizer gestureRecognizer;
	private TKTapRecognizer tapRecognizer;

	private GameState gameState;

	public DropMain currentDrop;

	public int touchCount;
	public int dropCount;


	public LevelManager levelManager;
	public DetonatorManager detonatorManager;
	public PortalManager portalManager;
	// Only the last level has a LastLevelHandler beside this script.
	public LastLevelHandler lastLevelHandler;
	private LevelSelectMain levelSelect;

	private bool toucedGameItem;

	public enum GameState
	{
		WaitForInput,
		ReceivingGesture,
		LevelClearedAnimation,
		LoadingNextLevel,
	}

	void Start()
	{
		touchCount = 0;
		dropCount = 0;

		gameState = GameState.WaitForInput;
		
		SetUpBg();

		levelManager = gameObject.GetComponent<LevelManager>();
		detonatorManager = gameObject.GetComponent<DetonatorManager>();
		portalManager = gameObject.GetComponent<PortalManager>();
		lastLevelHandler = gameObject.GetComponent<LastLevelHandler>();
		levelSelect = (LevelSelectMain)FindObjectOfType(typeof(LevelSelectMain));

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

	void Update()
	{
		// The level is cleared once every collectible and detonator is hit and no projectile is
		// still flying.
		if (gameState == GameState.WaitForInput && LevelManager.IsCompleted() && !detonatorManager.HasActiveProjectile())
		{
			StartCoroutine(LevelCleared());
		}
	}
	
	private void SetUpBg()
	{
		GameObject.Find("BgPlane").transform.position = new Vector3(ScreenHelper.Instance.screenRatio*ScreenHelper.Instance.CAMERA_SIZE, 0, ScreenHelper.Instance.CAMERA_SIZE);
	}

	/// <summary>
	/// True while a stroke is being drawn or its drop still repeats it; the hints hide meanwhile.
	/// </summary>
	public bool HasGesture()
	{
		return currentDrop != null && currentDrop.dropState != DropMain.DropState.Idle;
	}

	private void GestureStartHandler(TKTouch touch)
	{
		// A new stroke starts only when idle, when every earlier drop has had its touch end
		// counted, when the touch did not land on a game item and no level-select arrow is held.
		if (gameState == GameState.WaitForInput && touchCount == dropCount && !toucedGameItem && !levelSelect.hasUserInteraction())
		{
			StartCoroutine(StartReceivingGesture(touch));

			levelManager.ResetLevel();
			detonatorManager.Reset();
		}
	}

	private IEnumerator StartReceivingGesture(TKTouch _touch)
	{
		// The previous drop is unhooked before a new one spawns, so its events no longer reach
		// this handler.
		DetachCurrentDrop();

		Vector3 _firstPoint = new Vector3(_touch.position.x, _touch.position.y, 0);

		yield return null;

		// A touch that ended during the wait spawns no drop, so the two counts stay in step.
		if (_touch.phase == TouchPhase.Ended)
			yield break;

		Ray ray = Camera.main.ScreenPointToRay(_firstPoint);
		RaycastHit hit;
		// A stroke that begins on a collectible, obstacle, reflector or portal spawns no drop;
		// only the flag is set and the coroutine ends.
		if (Physics.Raycast(ray, out hit, 2000.0f)) 
		{
			if (hit.transform.tag == "Collectible" || hit.transform.tag == "Obstacle" || hit.transform.tag == "Reflector" || hit.transform.tag == "Portal")
			{
				toucedGameItem = true;
				yield break;
			}
		}
		
		// dropCount rises here and touchCount rises on touch end; the gesture start check needs
		// the two equal.
		dropCount ++;

		currentDrop = PoolManager.Spawn("Drop").GetComponent<DropMain>();
		currentDrop.ObstacleHitEvent += ObstacleHitHandler;
		currentDrop.BecamePortalEvent += BecamePortalHandler;
		currentDrop.PortalEnterEvent += PortalEnterEvent;

		currentDrop.Restart(_touch);

		gameState = GameState.ReceivingGesture;
	}
	
	private void GestureEndHandler(TKTouch touch)
	{
		if (toucedGameItem)
		{
			toucedGameItem = false;
		}

		// touchCount never passes dropCount, so touches that spawned no drop leave the counts in
		// step; only a touch that spawned the current drop is counted and tracked.
		if (touchCount < dropCount)
		{
			touchCount++;

			GestureTrackerMain.AddGesture(Time.time, GesturePoints(currentDrop.gesture, touch));
			if (currentDrop.GestureReceived())
				PerfectRunTracker.Instance.SubmitGesture();
		}

		gameState = GameState.WaitForInput;
	}

	/// <summary>
	/// The stroke's points: its start, the end of each recorded step, and where the touch ended.
	/// </summary>
	private List<Vector2> GesturePoints(Gesture _gesture, TKTouch _touch)
	{
		List<Vector2> points = new List<Vector2>();
		points.Add(_gesture.startPoint);
		for (int i = 0; i < _gesture.vecCount; i++)
			points.Add(points[i] + _gesture.gVectors[i]);
		points.Add(_touch.position);
		return points;
	}

	private void HandleTap(TKTapRecognizer r)
	{
		Vector3 _firstPoint = (Vector3)r.touchLocation();
		Ray ray = Camera.main.ScreenPointToRay(_firstPoint);
		// RaycastAll makes one tap able to remove every reflector and portal under the finger.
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
		// The draw recognizer is removed once, so no new strokes start during the clear animation
		// or the load.
		if (gestureRecognizer != null)
		{
			TouchKit.removeGestureRecognizer(gestureRecognizer);
			gestureRecognizer = null;
		}
		
		gameState = GameState.LevelClearedAnimation;

		levelManager.LevelCleared(currentDrop.transform.position);
		GestureTrackerMain.SaveGestureList(true);
		if (levelManager.levelConstruction)
			levelManager.ConstructLevel();

		// The last level does not load on: its handler sends the camera after the drop and the
		// thank-you screen fades in.
		if (lastLevelHandler != null)
		{
			lastLevelHandler.HandleLastLevelCleared(currentDrop);
			((LastLevelMain)FindObjectOfType(typeof(LastLevelMain))).Show();
			yield break;
		}

		// Fades to white while the 1.5s wait runs, so the next level loads behind a white screen.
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
		// Once the drop has become a portal it stops forwarding portal entries of its own.
		currentDrop.PortalEnterEvent -= PortalEnterEvent;
		portalManager.CreatePortal(_drop);
	}

	private void PortalEnterEvent(PortalMain _portal, DropMain _drop)
	{
		Debug.Log("PortalEnterEvent+++");
		portalManager.HandlePortalEnter(_portal, _drop);
	}

	private IEnumerator LoadNextLevel()
	{
		yield return new WaitForSeconds(0.2f);
		// Progress is saved right after the load call, with the level number taken from
		// LevelDATA.currentLevel.
		Application.LoadLevel(LevelDATA.nextLevel);

		PlayerPrefs.SetInt("level", LevelDATA.currentLevel);
		PlayerPrefs.SetInt("levelLastPlayed", LevelDATA.currentLevel);
		PlayerPrefs.Save();
	}

	private void DetachCurrentDrop()
	{
		if (currentDrop)
		{
			currentDrop.ObstacleHitEvent -= ObstacleHitHandler;
			currentDrop.BecamePortalEvent -= BecamePortalHandler;
			currentDrop.PortalEnterEvent -= PortalEnterEvent;
			
			currentDrop.DetachFromCurrent();

		}
	}

}
