using UnityEngine;

/// <summary>
/// One live component of type T: Instance finds it in the scene, else makes a GameObject named
/// after T that carries it.
/// </summary>
public class SingletonMB<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			// A destroyed instance (e.g. after a scene load) compares equal to null.
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
