/*
 * Builds circle GameObjects from a tk2d sprite collection that is loaded from a resources prefab
 * when the singleton starts, so Start must run before GetCircle. GetCircle converts the requested
 * world size to pixels and looks for a sprite of exactly that size. If there is none, it falls
 * back to the nearest listed size. It then scales the sprite so its untrimmed bounds equal the
 * requested size, and turns off shadow casting and receiving.
 */
using System;
using UnityEngine;
using System.Linq;

public class CircleFACTORY : SingletonMB<CircleFACTORY> {
    
    public enum CircleType { PLAIN_WHITE,SPIRAL }

    /// <summary>
    /// Sprite names are built straight from these numbers, so a listed size with no sprite of that
    /// name in the collection makes the closest-match lookup return null.
    /// </summary>
    public static int[] circleSizes = new int[]{ 8,12,15,16,18,20,22,24,28,32,34,36,38,42,46,52,57,62,72,82,90,92,102,112,122,142,162,182,202,222,242,482 };
    public static int[] spiralSizes = new int[]{ 88,122,214 };

    private tk2dSpriteCollectionData circleCollection;

	void Start() {
		DontDestroyOnLoad(gameObject);
		GameObject circlePref = Resources.Load("CircleSpriteContainer", typeof(GameObject)) as GameObject;
        circleCollection = circlePref.GetComponent<CircleSpriteContainerMain>().circleCollection;
	}

    /// <summary>
    /// Names carry the pixel size plus 2, so size 30 gives "CircleWhite_32". Returns null when no
    /// sprite definition has that name.
    /// </summary>
    string GetPerfectCircleSpriteName(int _size,CircleType _circleType) {
        int numberToFind = _size;
        string name = string.Empty;
        if (_circleType == CircleType.PLAIN_WHITE) {
            name = "CircleWhite_" + (numberToFind + 2f);
        }else if (_circleType == CircleType.SPIRAL) {
            name = "spiral1_" + (numberToFind + 2f);
        }
        foreach (var item in circleCollection.spriteDefinitions) {
            if (item.name == name) {
                return name;
            }
        }
        return null;
    }

    string GetClosestCircleSpriteName(int _size, CircleType _circleType) {
        int numberToFind = _size;
        int result;
        string name = string.Empty;
        if (_circleType == CircleType.PLAIN_WHITE) {
            int targetNumber = numberToFind + 2;
            // Picks the listed size nearest to size + 2. For example, size 27 gives target 29, and
            // 28 (distance 1) beats 32 (distance 3).
            result = Radical.MinBy(circleSizes, (x) => Math.Abs((long)x - targetNumber));
            name = "CircleWhite_" + result;
        }else if (_circleType == CircleType.SPIRAL) {
            int targetNumber = numberToFind + 2;
            result = Radical.MinBy(spiralSizes, (x) => Math.Abs((long)x - targetNumber));
            name = "spiral1_" + result;
        }
        foreach (var item in circleCollection.spriteDefinitions) {
            if (item.name == name) {
                return name;
            }
        }
        return null;
    }
	
	public void Init () {
		
	}

    public GameObject GetCircle(float _size,Color _color,string _goName = "CircleSprite",CircleType _circleType = CircleType.PLAIN_WHITE) {
        GameObject circle = new GameObject(_goName);
        circle.transform.localEulerAngles = new Vector3(90f,0f,0f);
        tk2dSprite sprite = circle.AddComponent<tk2dSprite>();
        // Sizes arrive in world units; pixelPerMeter turns them into the whole pixel size used in
        // sprite names.
        int pixelSize = Mathf.RoundToInt(_size * ScreenHelper.Instance.pixelPerMeter);
        bool pixelPerfect = true;
        string pName = GetPerfectCircleSpriteName(pixelSize,_circleType);
        if (pName == null) {
            pixelPerfect = false;
            pName = GetClosestCircleSpriteName(pixelSize,_circleType);
        }
         

        sprite.SetSprite(circleCollection, pName);

        Vector2 untrimedBoundsSize = sprite.CurrentSprite.GetUntrimmedBounds().size;

        // Dividing the requested size by the untrimmed bounds makes the circle the requested size,
        // whether or not the chosen sprite matched exactly.
        sprite.scale = new Vector2(_size / untrimedBoundsSize.x, _size / untrimedBoundsSize.y);
        Debug.Log("**********");
        Debug.Log("pixelPerfect: " + pixelPerfect);
        Debug.Log("circleName: " + pName);
        Debug.Log("**********");
        sprite.color = _color;
        circle.GetComponent<MeshRenderer>().castShadows = false;
        circle.GetComponent<MeshRenderer>().receiveShadows = false;
 
        return circle;
    }
}
