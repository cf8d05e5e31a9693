/*
 * Sets up the level and watches its start collectible. SetupLevel centres the LevelConstruction
 * object under the main camera, moves the start collectible 50 units along x and resets it. Update
 * polls the collectible and raises GameStartedEvent the first time it is collected; it stays
 * raised until SetupLevel clears the flag. ShowStartCollectible puts the collectible 30 units
 * beside the target and tweens it in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelZeroManager : MonoBehaviour 
{
	public event System.Action GameStartedEvent;

	public static int collectiblesCount;
	public static int collectiblesCollected;

	public CollectibleMain collectibleStart;

	private GameObject levelGo;

	// CONSTRUCTION LEVEL
	public bool levelConstruction = true;
	// CONSTRUCTION LEVEL END

	private bool startCollected;

	void Start () 
	{
		SetupLevel();
	}

	void Update ()
	{
		if (!startCollected && collectibleStart.isCollected())
		{
			startCollected = true;
			StartCollected();
		}
	}

	public void SetupLevel()
	{
		startCollected = false;

		// Requires an object named LevelConstruction in the scene with a CollectibleMain among its
		// children.
		levelGo = GameObject.Find("LevelConstruction");

		collectibleStart = levelGo.GetComponentInChildren<CollectibleMain>();

		// SET LEVEL PARENT POSITION
		levelGo.transform.position = new Vector3(Camera.mainCamera.transform.position.x, 1, Camera.mainCamera.transform.position.z);
		// SET LEVEL PARENT POSITION END

		// MOVE COLLECTIBLE OFFSCREEN
		collectibleStart.transform.position = new Vector3(collectibleStart.transform.position.x+50, collectibleStart.transform.position.y, collectibleStart.transform.position.z);
		// MOVE COLLECTIBLE OFFSCREEN END

		ResetLevel();
	}

	public void ResetLevel()
	{
		collectibleStart.Reset();
	}

	public void LevelCleared()
	{
	}

	public void ShowStartCollectible(Vector3 _pos)
	{
		float moveToX = 30;
		// The collectible starts 30 units off the target on its screen-centre side. A target at x
		// 40 with a screen width of 1000 starts at 70 and slides back to 40.
		if (_pos.x > Screen.width * 0.5f)
		{
			moveToX = _pos.x - moveToX;
		}
		else
		{
			moveToX = _pos.x + moveToX;
		}
		collectibleStart.transform.position = new Vector3(moveToX, collectibleStart.transform.position.y, collectibleStart.transform.position.z);

		StartCoroutine(MoveTo(_pos));

		collectibleStart.ShowOnPos(_pos);
	}

	public void HideStartCollectible()
	{
		collectibleStart.Hide();
	}
	
	private IEnumerator MoveTo(Vector3 _pos)
	{
		// Only x is tweened, after a 0.35 second delay and over 0.7 seconds.
		iTween.MoveTo(collectibleStart.transform.gameObject, iTween.Hash("x", _pos.x, "delay", 0.35, "time", 0.7f, "easetype", iTween.EaseType.easeOutQuint));
		yield return new WaitForSeconds(0.25f);
	}

	private void StartCollected()
	{
		// Checked for null because the event can have no subscribers.
		if (GameStartedEvent != null)
			GameStartedEvent();
	}
}
