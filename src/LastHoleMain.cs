/*
 * Turns this object into an invisible trigger collider and builds a separate flat, black tk2d
 * circle sprite as its visible part. The sprite size is picked from the object's x scale. MoveTo
 * relocates the collider and sprite together and pops the sprite back in from zero scale. Reset
 * re-enables the collider.
 */
using UnityEngine;

//white hole object
public class LastHoleMain : MonoBehaviour
{
    private GoTweenConfig scaleDownConfig;

    public tk2dSpriteCollectionData circleCollection;

	private tk2dSprite frontCircle;

    private Vector3 circleSpriteScale;
    private int circleID;
    private Color myColor;

    private MeshCollider myCollider;

    private GameObject colliderSpriteGo;//элемент визуализации

    void Awake()
    {
        myCollider = this.gameObject.GetComponent<MeshCollider>();
        // The trigger collider stays after the renderer and filter are destroyed, so the object
        // can be hit-tested but is not drawn.
        myCollider.isTrigger = true;
        myCollider.enabled = true;
        myColor = Color.black;//30.09.13 - альтернативная схема
        Destroy(this.gameObject.GetComponent<MeshRenderer>());//14.09.13 - subject to change default config of our tile - we may need it at some point
        Destroy(this.gameObject.GetComponent<MeshFilter>());
    }

    // Use this for initialization
    void Start()
    {
        SetUpSprites();
    }

    private void SetUpSprites()
    {
        colliderSpriteGo = new GameObject("colliderSpriteGo");
        // The sprite is a sibling, not a child, so this object's scale does not affect it. It sits
        // at a fixed height of 0.15 and is turned 90° about x to lie flat.
        colliderSpriteGo.transform.parent = this.transform.parent;
        colliderSpriteGo.transform.position = new Vector3(this.transform.position.x, 0.15f, this.transform.position.z);
        colliderSpriteGo.transform.localEulerAngles = new Vector3(90, 0, 0);

        frontCircle = colliderSpriteGo.AddComponent<tk2dSprite>();

        string spriteName = GetCircleSpriteName();
        frontCircle.SetSprite(circleCollection, spriteName);
        // Maps collection units to screen pixels. For example, halfTargetHeight 320 on a
        // 640-pixel-tall screen gives a scale of 1.
        float scale = frontCircle.Collection.halfTargetHeight / (Screen.height * 0.5f);
        frontCircle.scale = new Vector3(scale, scale, scale);

        frontCircle.color = myColor;

        circleSpriteScale = frontCircle.scale;
        colliderSpriteGo.GetComponent<MeshRenderer>().castShadows = false;
        colliderSpriteGo.GetComponent<MeshRenderer>().receiveShadows = false;

    }

    string GetCircleSpriteName()
    {
        // Size comes from the truncated x scale, doubled on retina, plus 2. For example, scale 3.7
        // on retina gives 3·2 + 2, so "CircleWhite_8". An unknown name logs an error and falls
        // back to the collection's first valid sprite.
        int scaled = (int)transform.localScale.x;
        if (SingletonMB<ScreenHelper>.Instance.isRetina) scaled *= 2;
        string name = "CircleWhite_" + (scaled + 2);
        foreach (tk2dSpriteDefinition spriteDef in circleCollection.spriteDefinitions)
        {
            if (spriteDef.name == name)
            {
                return name;
            }
        }

        Debug.LogError("Sprite of thie size " + transform.localScale.x + " does not exist in the sprite collection!");
        return circleCollection.FirstValidDefinition.name;
    }
    
    public void Reset()
    {
        myCollider.enabled = true;
    }

    /// <summary>
    /// Needs Start to have run so the sprite exists. myCollider sits on this object, so moving its
    /// transform moves this object.
    /// </summary>
    public void MoveTo(Vector3 _newPosition)//13.09.13 - new for endgame
    {
        colliderSpriteGo.transform.position = _newPosition;
        myCollider.transform.position = _newPosition;
        
        // The current scale is saved before zeroing so the tween can grow the sprite back to it
        // over 0.25 s.
        Vector3 scale = frontCircle.scale;
        frontCircle.scale = Vector3.zero;
        GoTweenConfig moveTweenConfig = new GoTweenConfig().
            vector3Prop("scale", scale, false).setEaseType(GoEaseType.QuadOut);
        Go.to(frontCircle, 0.25f, moveTweenConfig);
    }
}
