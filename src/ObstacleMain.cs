using UnityEngine;

public class ObstacleMain : MonoBehaviour {
	public bool matrixObstacle = true;

	GoTweenConfig scaleDownConfig;
	Vector3 circleSpriteScale;
	int circleID;

	public tk2dSpriteCollectionData circleCollection;
	private tk2dSprite frontCircle;
	Color myColor;
	GameObject colliderSpriteGo;
	SphereCollider myCollider;

	public bool removeIfRatio43;
	public bool removeIfRatio169;

	bool isInvisible;

	/// <summary>
	/// Removes the mesh so that only the collider and the separate circle sprite remain.
	/// </summary>
	void Awake () {
		myColor = Color.black;
		//Remove mesh
		Destroy(this.gameObject.GetComponent<MeshRenderer>());
		Destroy(this.gameObject.GetComponent<MeshFilter>());
	}

	void Start () {
		// Obstacles flagged for 16:9 are hidden only when the ratio is above 1.6, for example 16:9
		// at 1.78. Those flagged for 4:3 only when it is at most 1.6, for example 4:3 at 1.33.
		if((removeIfRatio43 && SingletonMB<ScreenHelper>.Instance.screenRatio <= 16.0f/10)
			|| (removeIfRatio169 && SingletonMB<ScreenHelper>.Instance.screenRatio > 16.0f/10)) {
			Destroy(gameObject.GetComponent<SphereCollider>());
			// A hidden obstacle keeps no collider and no sprite, so Clear must return early before
			// touching either.
			isInvisible = true;
		} else {
			myCollider = this.gameObject.GetComponent<SphereCollider>();
			myCollider.isTrigger = true;
			myCollider.enabled = true;
			SetUpSprites();
		}

	}

	void SetUpSprites() {
		// set up its true visualisation - use spriteGO
		colliderSpriteGo = SingletonMB<CircleFACTORY>.Instance.GetCircle(((int)transform.localScale.x), myColor, "frontCircle", CircleFACTORY.CircleType.PLAIN_WHITE);
		// The sprite is attached to the obstacle's parent rather than to the obstacle, so it does
		// not inherit the obstacle's scale.
		colliderSpriteGo.transform.parent = transform.parent;
		colliderSpriteGo.transform.position = new Vector3(transform.position.x, 0.15f, transform.position.z);
		frontCircle = colliderSpriteGo.GetComponent<tk2dSprite>();
		circleSpriteScale = frontCircle.scale;
		frontCircle.color = myColor;
		colliderSpriteGo.GetComponent<MeshRenderer>().castShadows = false;
		colliderSpriteGo.GetComponent<MeshRenderer>().receiveShadows = false;
	}

	// looks for best-fitting matching sprite
	string GetCircleSpriteName() {
		// Sprite names are "CircleWhite_" plus twice the size on retina, plus 2. For example,
		// scale 20 on retina looks for CircleWhite_42.
		int tx = (int)transform.localScale.x;
		if(SingletonMB<ScreenHelper>.Instance.isRetina)
			tx *= 2;
		string name = "CircleWhite_" + (tx+2).ToString();
		foreach(tk2dSpriteDefinition sprite in circleCollection.spriteDefinitions) {
			if(sprite.name == name){
				return name;
			}
		}
		Debug.LogWarning("Sprite of thie size " + transform.localScale.x + " does not exist in the sprite collection!");
		return circleCollection.FirstValidDefinition.name;
	}

	public void Reset() {
		//Check if Obstacle is really removed!! otherwise re-enable
		if(myCollider){
			myCollider.enabled = true;
		}
	}

	public void Clear(Vector3 dropPosition, GoTweenConfig _tweenConfig) {
		if(isInvisible)
			return;
		myCollider.enabled = false;
		// make obstacle smaller, transparent or move away
		float multiplier = (gameObject.transform.position - dropPosition).sqrMagnitude;
	
		multiplier /= SingletonMB<ScreenHelper>.Instance.screenDiagonalSquared;
		multiplier = Mathf.Clamp01(multiplier);
		_tweenConfig.setDelay(multiplier * 0.95f + 0.2f);
		Go.to (frontCircle, 0.25f, _tweenConfig);
	}
}
