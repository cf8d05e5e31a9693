using UnityEngine;
using System.Collections;

/// <summary>
/// A pooled projectile shot by a gun; it dies off screen or on hitting a collectible or another
/// detonator.
/// </summary>
public class DetonatorProjectileMain : MonoBehaviour {
	
	private Vector3 startPosition;
	private DetonatorGunMain myGun;
	private tk2dSprite frontCircle;
	private bool isActive;

//INITS===--==-------

	void Awake() {
		isActive = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		// Stays inactive and invisible to triggers until Fire is called.
		transform.collider.enabled = false;
  		//--CIRCLE SIZE AND COLLIDER radius
  		frontCircle = transform.GetComponent<tk2dSprite>();
  		float sclePerc;
  		if(ScreenHelper.Instance.isIpad){
  			if(ScreenHelper.Instance.isRetina){
				// The collider radius is set in step with the sprite size chosen for the device.
				frontCircle.SetSprite("CircleWhite_32");
  				(transform.collider as SphereCollider).radius = 15f;
  			}
  			else{
				frontCircle.SetSprite("CircleWhite_18");
  				(transform.collider as SphereCollider).radius = 8f;
  			}
	  		sclePerc = ScreenHelper.Instance.gameSpaceUnit;	
  		}else{ //iphone
  			if(ScreenHelper.Instance.isRetina){
				frontCircle.SetSprite("CircleWhite_24");
  				(transform.collider as SphereCollider).radius = 11f;
  			}
  			else{
				frontCircle.SetSprite("CircleWhite_18");
  				(transform.collider as SphereCollider).radius = 8f;
  			}
	  		sclePerc = 1;  	
  		}
  		frontCircle.scale = new Vector3(sclePerc,sclePerc,sclePerc);
	}
	
	//----INS----------------------------
	
	//--DEADS--=-=-=-=-=-=-=-=-
	private IEnumerator DieWhenOffScreen() {
		// Polls each frame while active; Die clears isActive, so the loop ends after a death.
		while (isActive) {
			if(!ScreenHelper.Instance.IsOnScreen(transform.position)){
				print("Offscreen");
				Die();
			}
			yield return null;
		}
	}
	
	//--COLLISION-----------------=-+=-=-+=-+=-+=-
	void OnTriggerEnter(Collider other) {
		//--COLLECT STARS-------
		if (other.tag == "Collectible") {
			CollectibleHitHandler();
		//--OTHER PROJECTILES--(not stars! or other particles)---------------
		}else if (other.tag == "Obstacle") {
			ObstacleHitHandler();
		}else if (other.tag == "Detonator" && myGun.transform.parent!=other.transform) {
			DetonatorHitHandler();
		}
	}
	
	private void CollectibleHitHandler(){
		Die();		
	}
	
	private void ObstacleHitHandler() {		
	}
	
	private void DetonatorHitHandler() {		
		Die();
	}
//-------------------------------------
	/// <summary>
	/// The projectile getting shot from the gun.
	/// </summary>
	/// <param name="_myGun">The gun it belongs to</param>
	/// <param name="_force">Where and how far to shoot to.</param>
	public void Fire(DetonatorGunMain _myGun, Vector3 _force) {
		isActive = true;
		myGun = _myGun;
		transform.position = myGun.transform.position;

		// Pooled objects keep old velocity, so it is cleared before the new impulse.
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.AddForce(_force,ForceMode.Impulse);//--PLUS!
		transform.collider.enabled = true;
		transform.renderer.enabled = true;
		StartCoroutine(DieWhenOffScreen());
	}
	
	/// <summary>
	/// Sets the color of circle/projectile.
	/// </summary>
	/// <param name="_clr">Clr.</param>
	public  void SetColor(Color _clr){
		frontCircle.color = _clr;
	}
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset(){
		isActive = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.renderer.enabled = false;
		transform.collider.enabled = false;
	}
	/// <summary>
	/// Die this instance.
	/// </summary>
	public void Die() {
		// Reset deactivates first, then the gun is told its projectile no longer counts as active.
		Reset();
		myGun.ProjectileDeadHandler();
	}
}
