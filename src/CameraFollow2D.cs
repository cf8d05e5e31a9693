// CameraFollow2D.cs
using UnityEngine;
using System.Collections;

public class CameraFollow2D : MonoBehaviour
{
    /// <summary>
    /// Set by StartFollowing; the Follow coroutine reads it every frame, so it must be assigned
    /// before that coroutine runs.
    /// </summary>
    Transform target;
    public float damping = 0.45f;
	
	Vector3 lookAhead;
	
	bool follow = false;
	
	public void StartFollowing(Transform _target, Vector3 gestureDirection){
		target = _target;
		// Offset along the gesture direction scaled by screen height, e.g. a height of 800 puts
		// the camera 1200 units ahead.
		lookAhead = gestureDirection.normalized * ( Screen.height * 1.5f );
		StopCoroutine("Follow");
		StartCoroutine("Follow");
	}
	
	public void StopFollowing(){
		follow = false;
	}
	
	IEnumerator Follow(){
		
		follow = true;
		
		while(follow){
			// The camera keeps its own height and chases the target's x and z plus the look-ahead.
			Vector3 wantedPosition = new Vector3(target.position.x, transform.position.y, target.position.z) + lookAhead;

            transform.position = Vector3.Lerp(
                transform.position,
                wantedPosition,
				Time.deltaTime * damping
            );
			yield return null;
		}

	}
	
}
