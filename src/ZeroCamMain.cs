using UnityEngine;

public class ZeroCamMain : MonoBehaviour {
	public Transform bgPlane;
	public Transform bgPlaneTop;
	public Transform blackCylinder;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only the renderers are switched on. Both planes must be assigned and carry a MeshRenderer.
	/// </summary>
	public void SetBgPlaneVisible()
	{
		bgPlane.GetComponent<MeshRenderer>().enabled = true;
		bgPlaneTop.GetComponent<MeshRenderer>().enabled = true;
	}
	
	public void RemoveBlyckCylinder()
	{
	
	}
}
