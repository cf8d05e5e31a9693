using UnityEngine;

public class ZeroWhiteTrail : MonoBehaviour {
	public Transform transToFollow;
	public Vector3 offsetPos;

	// Use this for initialization
	void Start () {
		offsetPos = Camera.main.transform.position;
		offsetPos = new Vector3 (0, 78, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// Requires a parent. With the parent at the origin and the target at (2,0,3), the trail
		// sits at (2,78,3).
		transform.position = transform.parent.transform.position + transToFollow.position+ offsetPos;
	}
}
