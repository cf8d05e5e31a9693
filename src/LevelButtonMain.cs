using UnityEngine;

public class LevelButtonMain : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Each button gets its own random RGB colour per run, fully opaque since alpha defaults to
		// 1.
		this.gameObject.renderer.material.color = new Color(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
