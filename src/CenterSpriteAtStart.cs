/*
 * On start, moves the object to the screen's pixel midpoint and makes its tk2d sprite
 * pixel-perfect.
 */
using UnityEngine;

public class CenterSpriteAtStart : MonoBehaviour {

	void Start () {
		transform.position= new Vector3(Screen.width*0.5f,Screen.height*0.5f,0);
		gameObject.GetComponent<tk2dSprite>().MakePixelPerfect();
	}
	

}
