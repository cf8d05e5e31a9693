/*
 * Turns its object into a trigger obstacle drawn by a tk2dSprite. Awake makes the sphere collider
 * a trigger and removes the mesh renderer and filter. Start creates an empty sibling object at the
 * obstacle's x and z, raised to 0.15 and turned 90 degrees about x, and fetches the sprite. Reset
 * turns the collider back on. Clear turns it off at once, and 0.35 seconds later ScaleDown scales
 * the obstacle and slides it left.
 */
using UnityEngine;

public class ObstacleZeroMain : MonoBehaviour
{
	public tk2dSpriteCollectionData circleCollection;

	private GoTweenConfig scaleDownConfig;

	private tk2dSprite frontCircle;

	private Vector3 circleSpriteScale;

	private int circleID;

	private Color myColor;
	private SphereCollider myCollider;

	public bool matrixObstacle = true;

	private GameObject colliderSpriteGo;

	void Awake()
	{
		myCollider = gameObject.GetComponent<SphereCollider>();
		// As a trigger, the collider reports overlaps without physically blocking anything.
		myCollider.isTrigger = true;
		myCollider.enabled = true;
		
		myColor = Color.black;
		
		Destroy(gameObject.GetComponent<MeshRenderer>());
		Destroy(gameObject.GetComponent<MeshFilter>());
	}

	void Start () 
	{
		if (ScreenHelper.Instance.isRetina)
		{
			Debug.Log("Init ScreenHelper");
		}

		SetUpSprites();
	}

	private void SetUpSprites()
	{
		
		colliderSpriteGo = new GameObject("colliderSpriteGo");
		colliderSpriteGo.transform.parent = transform.parent;
		colliderSpriteGo.transform.position = new Vector3(transform.position.x, 0.15f, transform.position.z);
		colliderSpriteGo.transform.localEulerAngles = new Vector3(90, 0, 0);

		frontCircle = gameObject.GetComponent<tk2dSprite>();
	}

	private string GetCircleSpriteName()
	{
		int size = (int)transform.localScale.x;
		if (ScreenHelper.Instance.isRetina) size *= 2;

		string circleSpriteName = "CircleWhite_22";
		
		Debug.LogWarning("Sprite of thie size "+transform.localScale.x+" does not exist in the sprite collection!");
		return circleCollection.FirstValidDefinition.name;
	}

	public void Reset()
	{
		myCollider.enabled = true;
	}

	public void Clear(Vector3 dropPosition, GoTweenConfig _tweenConfig)
	{
		myCollider.enabled = false;

		Invoke("ScaleDown", 0.35f);
	} 

	private void ScaleDown()
	{
		// defaultEaseType is a static setting, so any later Go tween that sets no ease of its own
		// also uses QuadIn.
		Go.defaultEaseType = GoEaseType.QuadIn;
		gameObject.transform.scaleTo(1.25f, 70);

		float xOffset = 200;
		// The slide is 200 units on iPad and 400 on every other device.
		if (!ScreenHelper.Instance.isIpad) xOffset = 400;
		gameObject.transform.positionTo(0.35f, new Vector3(transform.position.x - xOffset, transform.position.y, transform.position.z));
	}
}
