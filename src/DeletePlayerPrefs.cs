using UnityEngine;

public class DeletePlayerPrefs : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Wipes all saved data every time an object with this component starts.
		PlayerPrefs.DeleteAll();
		Debug.Log("PlayerPrefs deleted!");
	}
	
}
