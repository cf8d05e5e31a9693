/*
 * Destroys its own game object as soon as the component wakes.
 */
using UnityEngine;

public class DestroyOnAwake : MonoBehaviour {
	void Awake () {
		Destroy(gameObject);
	}
}
