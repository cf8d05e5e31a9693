/*
 * Holds the tk2d circle sprite collection that CircleFACTORY reads from the loaded prefab.
 */
using UnityEngine;

public class CircleSpriteContainerMain : MonoBehaviour {
    public tk2dSpriteCollectionData circleCollection;

	void Start () {
	
	}
}
