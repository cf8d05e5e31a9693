/*
 * Registers this object as a square sprite of size 1.16 with the SpriteManager on the
 * "SpriteMenagerCircles" object, using a 232 by 232 pixel region. It then keeps the sprite's
 * transform in sync each frame and plays named animations on request.
 */
using UnityEngine;

public class CircleSprite : MonoBehaviour {

    public SpriteManager sm;
    private Sprite spte;

    void Start() {

        GameObject spriteObject = GameObject.Find("SpriteMenagerCircles");
        sm = spriteObject.GetComponent("SpriteManager") as SpriteManager;

        float size = 1.16f;
		
        Debug.Log(transform.lossyScale);
        Debug.Log(size);

        spte = sm.AddSprite(gameObject, size, size, sm.PixelCoordToUVCoord(0, 232), sm.PixelSpaceToUVSpace(232, 232), false);
        transform.Translate(0, 2, 0);

    }
	
	// Update is called once per frame
	void Update () {
		sm.Transform(spte);
	}

    public void StartAnimation(string animationName) {
        spte.PlayAnim(animationName);
    }

    public void UpdatePos() {
		sm.Transform(spte);
	}


    public static string JUMP = "jump";
}
