/*
 * Resizes the object's tk2d sprite to pixel-perfect scale once at start.
 */
using UnityEngine;

public class MakePixelPerfekt : MonoBehaviour {

	void Start () {
		gameObject.GetComponent<tk2dSprite>().MakePixelPerfect();
	}

	void Update () {
	}
}
