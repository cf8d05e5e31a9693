/*
 * Builds the spline named "routeb15" and, half a second later, tweens this transform along it over
 * 1.75 seconds.
 */
using UnityEngine;

public class MoveAlongBPath : MonoBehaviour 
{
	private GoSpline path;

	void Start () 
	{
		path = new GoSpline("routeb15", false);
		Invoke("StartPathAnim", 0.5f);
	}

	void StartPathAnim()
	{
		Go.to(transform, 1.75f, new GoTweenConfig().positionPath(path, true));
	}
	
	void Update () 
	{
		
	}
}
