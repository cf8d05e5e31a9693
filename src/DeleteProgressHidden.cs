/*
 * Wipes all saved PlayerPrefs the first time four fingers touch, then never again for this
 * component.
 */
using UnityEngine;

public class DeleteProgressHidden : MonoBehaviour {
	
	bool prgressDeleted = false;
	
	void Start () {
		
	}
	
	void Update(){
		if(!prgressDeleted && Input.touchCount == 4){
			
			PlayerPrefs.DeleteAll();
			prgressDeleted = true;
			
			Debug.Log("PlayerPrefs deleted!");
		}
	}
}
