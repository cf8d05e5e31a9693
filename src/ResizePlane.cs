/*
 * Widens the plane by the screen ratio times 0.75, so at 4:3 the width stays the same.
 */
using UnityEngine;

public class ResizePlane : MonoBehaviour {

	void Start () {
		transform.localScale = new Vector3(SingletonMB<ScreenHelper>.Instance.screenRatio * 0.75f * transform.localScale.x, 1.0f, transform.localScale.z);
	}
}
