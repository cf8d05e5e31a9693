/*
 * Finds every detonator under LevelConstruction at start and builds the shared tween configs for
 * circles and guns. It also forwards Reset and HasActiveProjectile across all the detonators.
 */
using UnityEngine;

public class DetonatorManager : MonoBehaviour {
	
	private DetonatorMain[] detonators;
	// TWEENS
	private GoTweenConfig scaleDownConfig;
	private GoTweenConfig scaleUpConfig;
	private GoTweenConfig gunFireConfig;
	private GoTweenConfig gunResetConfig;
	
	void Start () {
		detonators = GameObject.Find("LevelConstruction").GetComponentsInChildren<DetonatorMain>();
		SetTweens();
	}
	
	///<summary> Builds the tweens and hands them to every detonator via DetonatorMain.SetTweenConfigs.</summary>
	public void SetTweens(){
        // A 768-pixel-high screen gives a start scale of 1 and a gun fire end scale of 4.
        float circleStartSize = 384f / (Screen.height * .5f);
        Vector3 circleStartScale = new Vector3(circleStartSize, circleStartSize, circleStartSize);
        Vector3 circleEndScale = circleStartScale*4;

		// CIRCLE SPRITE SCALE
		scaleDownConfig = new GoTweenConfig()
			.vector3Prop("scale", Vector3.zero)
			.setEaseType(GoEaseType.BackIn)
			.setDelay (0.075f);
		
		scaleUpConfig = new GoTweenConfig()
			.vector3Prop("scale", circleStartScale)
			.setEaseType(GoEaseType.QuadOut);

		
		// GUNS SCALE
		gunFireConfig = new GoTweenConfig()
			.vector3Prop("scale", circleEndScale)
			.colorProp("color",new Color(1f,1f,1f,0))
			.setEaseType(GoEaseType.QuadOut);

		// Matches the iPad and non-iPad scale that DetonatorGunMain.Start applies, so Reset
		// returns gun circles to their starting size after the fire tween grew them fourfold and
		// faded their alpha to 0.
		float sclePerc;
  		if(ScreenHelper.Instance.isIpad){
	  		sclePerc = ScreenHelper.Instance.gameSpaceUnit;
  		}else{
	  		sclePerc = 1;  	
  		}

		gunResetConfig = new GoTweenConfig()
			.vector3Prop("scale",new Vector3(sclePerc,sclePerc,sclePerc))
			.setEaseType(GoEaseType.QuadOut);
		
		foreach (DetonatorMain det in detonators) {
			det.SetTweenConfigs(scaleDownConfig, scaleUpConfig, gunFireConfig, gunResetConfig);
		}
	}
	
	void Update () {//--------------------
		
	}
	
	public void Reset() {
		foreach (DetonatorMain det in detonators) {
			det.Reset();
		}
	}
	
	/// <summary>
	/// True if any gun of any detonator still has a live projectile.
	/// </summary>
	public bool HasActiveProjectile(){  
		foreach (DetonatorMain det in detonators) {
			if (det.HasActiveProjectile()) {
				return true;
			}
		}
		return false;
	}
}
