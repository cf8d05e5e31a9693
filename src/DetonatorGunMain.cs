/*
 * Drives one gun of a detonator. On Fire it takes a projectile from the pool, colors it, launches
 * it outward and tweens its circle sprite; Reset returns the projectile to the pool and tweens the
 * circle back. The owning detonator supplies the tween configs and the projectile color. The
 * projectile reports back through ProjectileDeadHandler, so projectileActive goes false while
 * isFired stays true until Reset.
 */
using UnityEngine;

public class DetonatorGunMain : MonoBehaviour {
	
	public static float FORCE = 35f;
	private Vector3 force;
	private Vector3 gunPosition;
	private DetonatorProjectileMain projectile;
	private GameObject projectileGO;
	private bool isFired;
	public bool projectileActive;
	private Color myColor;
	private Color projectileColor;
	private tk2dSprite frontCircle;
	private GoTweenConfig gunFireConfig;
	private GoTweenConfig gunResetConfig;
	private Vector3 vecScale;

	void Start () {
		isFired = false;
		projectileActive = false;
		gunPosition = transform.localPosition;
		
		//-- X and Z give the direction of the gun from the circle's center
		//-- set FORCE and it will be applied in X and Z direction
		force = new Vector3(transform.localPosition.x,0,transform.localPosition.z).normalized * FORCE;
		
		//--CIRCLES--
  		frontCircle = transform.GetComponent<tk2dSprite>();   		
  		float sclePerc;
  		// On iPad the sprite scale follows gameSpaceUnit; elsewhere it stays 1, the same scale
  		// DetonatorManager builds into the reset tween.
  		if(ScreenHelper.Instance.isIpad){
  			if(ScreenHelper.Instance.isRetina){
				frontCircle.SetSprite("CircleWhite_32");
  			}
  			else{
				frontCircle.SetSprite("CircleWhite_18");
  			}
	  		sclePerc = ScreenHelper.Instance.gameSpaceUnit;	
	  		
  		}else{ //iphone
  			if(ScreenHelper.Instance.isRetina){
				frontCircle.SetSprite("CircleWhite_18");
  			}
  			else{
				frontCircle.SetSprite("CircleWhite_18");
  			}
	  		sclePerc = 1;  	
  		}
 		vecScale = new Vector3(sclePerc,sclePerc,sclePerc);
 		frontCircle.scale = vecScale;
  		myColor = frontCircle.color;
	}
	
	public void Fire() {	
		// isFired turns repeated Fire calls into no-ops until Reset, so each gun launches at most
		// one projectile per explosion.
		if (!isFired) {
			isFired = true;
			projectileActive = true;
			projectileGO = PoolManager.Spawn("Projectile");
			projectile = projectileGO.GetComponent<DetonatorProjectileMain>();
			projectile.SetColor(projectileColor);
			// force is in the parent's local space, so TransformDirection turns it with the
			// detonator; a gun at local (3,y,4) fires along (21,0,28) before that rotation.
			projectile.Fire(this, transform.parent.TransformDirection(force));
			Go.to(frontCircle,0.35f,gunFireConfig);			
		}
	}
	
	public void Reset() {
		isFired = false;
		projectileActive = false;
		
		Go.killAllTweensWithTarget(frontCircle);
		// projectileGO is null if the gun has not fired since the last Reset, and then no despawn
		// or sound happens.
		if(projectileGO!=null){
			projectile.Die();
			PoolManager.Despawn(projectileGO);
			projectile = null;
			projectileGO = null;
			// sound
			SingletonMB<AudioManager>.Instance.PlayProjectileDieSound(transform.position, 0.25f);
		}
		//bring the front circle back
		frontCircle.renderer.enabled = true;
		Go.to(frontCircle,0.15f,gunResetConfig);
		frontCircle.color = myColor;
	}
	
	public void ProjectileDeadHandler() {
		projectileActive = false;
	}
	
	public void SetTweenConfigs(GoTweenConfig _gunFireConfig, GoTweenConfig _gunResetConfig){
		gunFireConfig = _gunFireConfig;
		gunResetConfig = _gunResetConfig;
	}
	
	private void SetCircleInvisible(AbstractGoTween c){
		frontCircle.renderer.enabled = false;
	}
	
	public void SetColor(Color _clr){
		myColor =_clr;
	}
	
	public void SetProjectileColor(Color _clr){
		projectileColor = _clr;
	}
}
