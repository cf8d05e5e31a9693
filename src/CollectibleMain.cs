using UnityEngine;

/// <summary>
/// A circle to collect: a drop repeating its gesture or a projectile takes it, counts it in
/// LevelManager and hides it until Reset.
/// </summary>
public class CollectibleMain : MonoBehaviour
{
	private bool collected;

	void Awake ()
	{
		tag = "Collectible";
		collider.isTrigger = true;
	}

	void OnTriggerEnter (Collider other)
	{
		// A drop still being drawn does not collect.
		if ((other.tag == "Drop" && other.GetComponent<DropMain>().dropState == DropMain.DropState.MovingGesture) || other.tag == "Projectile")
		{
			collected = true;
			LevelManager.collectiblesCollected++;
			SingletonMB<AudioManager>.Instance.PlayHitSound(transform.position, 0.85f);
			Hide();
		}
	}

	public bool isCollected ()
	{
		return collected;
	}

	public void Reset ()
	{
		collected = false;
		collider.enabled = true;
		renderer.enabled = true;
	}

	/// <summary>
	/// Shows it at the height of _pos; x is left to the caller, which slides it in.
	/// </summary>
	public void ShowOnPos (Vector3 _pos)
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, _pos.z);
		Reset();
	}

	public void Hide ()
	{
		collider.enabled = false;
		renderer.enabled = false;
	}
}
