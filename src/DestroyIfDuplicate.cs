using UnityEngine;

public class DestroyIfDuplicate : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		// Counts every active instance of the concrete type, so every copy sees a count of 2 and
		// destroys itself, including the original.
		if(FindObjectsOfType(GetType()).Length > 1){
			Destroy(gameObject);
		}
	}
	
}
