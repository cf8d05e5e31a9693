/*
 * Runs a circular enemy that can rotate under a DetonatorMotor and explodes when hit by a moving
 * drop or a projectile, firing all its child guns at once. Awake gathers the guns and starts the
 * motor. Start replaces the BG child with a factory-made circle sprite in BG's color and sizes the
 * trigger collider from BG. Explode and Reset switch between the ROTATING and EXPLODING states,
 * swapping collider, motor attachment and tweens, while DetonatorManager supplies the tween
 * configs and collects HasActiveProjectile.
 */
using UnityEngine;

public class DetonatorMain : MonoBehaviour {
	
	public enum DetonatorState{
		INIT,
		ROTATING,
		EXPLODING
	}

	public float cycleDuration = 5f;
	public float rotationAngle = 360f;
	
	//--vars-----------***---------****-*
	private DetonatorMain.DetonatorState state;
	private Quaternion startRotation;
	private DetonatorMotor motor;
	public bool rotates;
	public float pause;
	public float startDelay;
	//---------***-EASING------**------
	[SerializeField]
	private Interpolate.EaseType easeType;
	private Interpolate.Function ease;
	public DetonatorMotor.RototionType rotationType = DetonatorMotor.RototionType.CWCCW;
	
	//--THE CIRCLE ENEMY------------
	private SphereCollider myCollider;
	private float colliderRadius;
	private Transform bg;
	private DetonatorGunMain[] guns;
	// main red circle
	private tk2dSprite frontCircle;
	private Vector3 circleSpriteScale;
	public tk2dSpriteCollectionData circleCollection;	
	private int circleID;
	private int bluredCircleID;
	private Color myColor;
	
	//---------------------------------
	private GoTweenConfig scaleDownConfig;
	private GoTweenConfig scaleUpConfig;
	
	//---------------------------------

	void Awake(){
		// Guns are collected in Awake so they exist before DetonatorManager.Start hands out tween
		// configs.
		InitGuns();
		SetUpMotor();
		StartMotor();		
		state = DetonatorState.ROTATING;
	}
	
	void Start () {
		bg = transform.FindChild("BG");		
		myColor = bg.gameObject.GetComponent<MeshRenderer>().material.color;
		
		myCollider = gameObject.GetComponent<SphereCollider>();       
        // BG's x scale is the diameter, so a BG 60 units wide gives a collider radius of 30.
        colliderRadius = bg.localScale.x*.5f;
        myCollider.radius = colliderRadius;

		SetUpSprites();
		foreach(DetonatorGunMain gun in guns){
			gun.SetProjectileColor(myColor);
		}
		// BG is destroyed only after its color, its scale and the sprite setup have been read from
		// it.
		Destroy(bg.gameObject);
	}
	
	
	// setup new circle sprites with size scaling and position.. whe it stopped_
	private void SetUpSprites(){
  		int diameter = (int)bg.localScale.x;
  		GameObject myCircle = new GameObject("detonatorFrontCircle");
        myCircle.transform.parent = transform.parent; 
		Destroy(myCircle);

		myCircle = SingletonMB<CircleFACTORY>.Instance.GetCircle(diameter,myColor,"frontCircle",CircleFACTORY.CircleType.PLAIN_WHITE);
  		myCircle.transform.parent = transform.parent;
        myCircle.transform.position = new Vector3(transform.position.x, 0.15f, transform.position.z);
        frontCircle = myCircle.GetComponent<tk2dSprite>();
        //------------------SIZE!
        circleSpriteScale = frontCircle.scale;
        // Scale maps the collection's half target height onto half the screen height: 384 on a
        // 768-pixel-high screen gives 1, and on a 1536-pixel screen gives 0.5.
        float vecSclScle = frontCircle.Collection.halfTargetHeight/(Screen.height*.5f);
  		frontCircle.scale = new Vector3(vecSclScle,vecSclScle,vecSclScle);
  		frontCircle.color = myColor;
  		// save back the original scale before going to animation!
  		circleSpriteScale = frontCircle.scale;
  		myCircle.GetComponent<MeshRenderer>().castShadows = false;
  		myCircle.GetComponent<MeshRenderer>().receiveShadows= false;
	}
	
	//-------------------------------------------------
	// getting the sprite name for the size
	private string GetCircleSpriteName(int scle){
		if(ScreenHelper.Instance.isRetina){
			scle*=2;
		}
		// On retina the size doubles before the +2, so 16 becomes 32 and the name CircleWhite_34;
		// a name not found logs an error and falls back to the first valid sprite.
		string circleResourceName = ("CircleWhite_"+(scle+2));
		foreach (tk2dSpriteDefinition def in circleCollection.spriteDefinitions)
        {			
            if (def.name == circleResourceName)
            {
                return circleResourceName;
            }
        }     
        Debug.LogError("Sprite of thie size "+scle+" does not exist in the sprite collection!");
        return circleCollection.FirstValidDefinition.name;
	}
	
	//--MOTOR-- rotates the circle---------------***********************
	/// <summary>
	/// Sets up.
	/// </summary>
	private void SetUpMotor() {
		if (!rotates) {
			return;
		}

		// Reuses a motor added earlier instead of adding a second component.
		if (motor == null) {
			motor = gameObject.AddComponent<DetonatorMotor>();
		}
		
		ease = Interpolate.Ease (easeType);
		startRotation = transform.localRotation;
		
		motor.SetUp(cycleDuration, pause, rotationAngle, startRotation.eulerAngles.y, ease, rotationType, startDelay);
	}

	private void StartMotor() {
		if (rotates) {
			motor.StartMotor();
		}
		state = DetonatorState.ROTATING;
	}
	//-------------------------------------------------
	
	private void InitGuns(){
		guns = gameObject.GetComponentsInChildren<DetonatorGunMain>();
	}

	void OnTriggerEnter(Collider other){
		// Drops count only while in the MovingGesture state; any collider tagged Projectile
		// triggers Explode.
		if (other.tag == "Drop" && other.gameObject.GetComponent<DropMain>().dropState==DropMain.DropState.MovingGesture) {
			Explode();
		}else if(other.tag=="Projectile"){
			Explode();
		}
	}
	
	public void Explode() {
		
		// The state guard means repeated hits change nothing, so sound, gun fire and the
		// detonatorsHit count happen once per explosion until Reset.
		if(state!=DetonatorState.EXPLODING){
			state = DetonatorState.EXPLODING;
			if (rotates) {	
				// Detaching leaves the motor coroutine running but stops it writing the rotation,
				// so the circle stays still and jumps to the motor's current angle when Reset
				// attaches it again.
				motor.AttachMotor(false);
			}

			Go.to(frontCircle,0.15f,scaleDownConfig);
			
			foreach(DetonatorGunMain gun in guns){
				gun.Fire();
			}
			
		//--Play sound		
			SingletonMB<AudioManager>.Instance.PlayDetonatorBurstSound(transform.position, 0.5f);
			SingletonMB<AudioManager>.Instance.PlayHitSound(transform.position, 0.85f);
			// stats
			myCollider.radius= 0f;
			myCollider.enabled = false;
			LevelManager.detonatorsHit++;
		}
	}


	public void Reset() {
		//bring guns and projectiles back
		foreach(DetonatorGunMain gun in guns){
			gun.Reset();
		}
		Go.killAllTweensWithTarget(frontCircle);
		Go.to(frontCircle,0.15f,scaleUpConfig);
		myCollider.radius=colliderRadius;
		myCollider.enabled = true;
		if (rotates) {
			motor.AttachMotor(true);
		}
		state = DetonatorState.ROTATING;
	}
	
	public bool HasActiveProjectile() {
		foreach(DetonatorGunMain gun in guns){
			if (gun.projectileActive) {
				return true;
			}
		}
		return false;
	}
	
	public void SetTweenConfigs(GoTweenConfig _scaleDownConfig, GoTweenConfig _scaleUpConfig, GoTweenConfig _gunFireConfig, GoTweenConfig _gunResetConfig){
		scaleDownConfig = _scaleDownConfig;
		scaleUpConfig = _scaleUpConfig;
		
		foreach(DetonatorGunMain gun in guns){
			gun.SetTweenConfigs(_gunFireConfig,_gunResetConfig);
		}
	}
}
