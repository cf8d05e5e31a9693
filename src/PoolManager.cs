using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copies of Resources prefabs by name, reused after Despawn. Copies belong to the scene they
/// were made in; the ones a scene load destroyed are dropped.
/// </summary>
public static class PoolManager {

	private static Dictionary<string, List<GameObject>> despawned = new Dictionary<string, List<GameObject>>();

	/// <summary>
	/// An active copy of the prefab: a despawned one if there is one, else a new one.
	/// </summary>
	public static GameObject Spawn (string name) {
		List<GameObject> pool = Pool(name);
		pool.RemoveAll(go => go == null);
		GameObject copy;
		if (pool.Count > 0) {
			copy = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
		} else {
			copy = Object.Instantiate(Resources.Load(name)) as GameObject;
			// Named after its prefab so Despawn knows its pool.
			copy.name = name;
		}
		copy.SetActive(true);
		return copy;
	}

	/// <summary>
	/// Deactivates the copy and keeps it for the next Spawn of its prefab.
	/// </summary>
	public static void Despawn (GameObject go) {
		go.SetActive(false);
		Pool(go.name).Add(go);
	}

	private static List<GameObject> Pool (string name) {
		if (!despawned.ContainsKey(name)) {
			despawned[name] = new List<GameObject>();
		}
		return despawned[name];
	}
}
