using UnityEngine;
using System.Collections;

/// <summary>
/// Drives a detonator's yaw with a coroutine that restarts itself for each cycle.
/// </summary>
public class DetonatorMotor : MonoBehaviour {
	
	public enum RotationDirection {
		CW,
		CCW
	}
	public enum RototionType{
		CW,
		CWCCW
	};
	
	private float cycleDuration; //switched from frequency
	private float pause;	
	private float angle;
	private float startDelay;
	private Quaternion motorRotation;
	// can it rotate
	private bool isAttached;
	// first cicle differs, waits for delay
	private bool firstCycle;
	// interpolation
	private Interpolate.Function ease;
	// CW or CWCCW
	private RototionType rotationType;
	// for CWCCW	
	private RotationDirection currentDirection;
	// if its turning, for pausing
	private bool isTurning;
	// where to start the rotation from
	private float startAng;
	
	//--------------------
	private float smooth = 1.25f;
	
	//----------------------------------------
	//--Motor---------used to be Update()-------*
	private IEnumerator Motor() {
	
		isTurning = true;
		
		//-- DELAY IT-------------
		if (firstCycle) {
			firstCycle = false;
			// The start delay applies only to the first cycle after StartMotor.
			yield return new WaitForSeconds(startDelay);
		}
		
		// direction--
		float endAng;
		if (currentDirection == RotationDirection.CCW) {
			endAng = startAng - angle;
		} else {
			endAng = startAng + angle;
		}
		//-----------
		
		//--LERP--
		float elapsedTime = 0;
		while (elapsedTime < cycleDuration)
		{
			// Time.deltaTime is used while waiting for fixed update, so the step follows frame
			// time.
			elapsedTime += Time.deltaTime;
			//calculate a normalized "t" value
			float t = elapsedTime / cycleDuration;
			//and then apply smoothing equation
		    t = ease(0.0f, 1.0f, t, 1.0f);
			motorRotation = Quaternion.Euler(transform.rotation.eulerAngles.x,
				Mathf.Lerp(startAng, endAng,t),
				transform.rotation.eulerAngles.z);
				SetRotation();
			// Each step waits for the physics update so the rotated collider stays in step with
			// physics.
			yield return new WaitForFixedUpdate();
		}
		//-----
		
		if (pause > 0) {
			yield return new WaitForSeconds(pause);
		}
		
		// no need to wait and change direction here
		isTurning = false;
		
		// CWCCW alternates direction each cycle; CW always keeps rotating clockwise.
		if (currentDirection == RotationDirection.CW && rotationType == RototionType.CWCCW) {
			currentDirection = RotationDirection.CCW;
		} else {
			currentDirection = RotationDirection.CW;
		}
		
		// rotate
		RotateOnce();		
	}
	
	private void RotateOnce() {
		// Rounding to whole degrees stops small float drift accumulating over many cycles.
		startAng = Mathf.RoundToInt(motorRotation.eulerAngles.y);		
		StartCoroutine(Motor());
	}
	
	//--working
	private void SetRotation() {
		if (isAttached) {
			transform.rotation = motorRotation;
		}
	}
	
	
	/// <summary>
	/// Each call starts another coroutine chain; StopMotor ends all of them.
	/// </summary>
	public void StartMotor() {
		isAttached = true;
		firstCycle = true;
		RotateOnce();
	}
	
	public void StopMotor() {
		StopAllCoroutines();
	}
	
	public void AttachMotor(bool _attach)
	{
		isAttached = _attach;
	}
	
	public void SetUp(float _duration, float _pause, float _angle,
							float _startAngle, Interpolate.Function _ease,
							RototionType _rotationType, float _startDelay) {
		cycleDuration = _duration;
		pause = _pause;
		angle = _angle;
		ease = _ease;
		rotationType = _rotationType;
		currentDirection = RotationDirection.CW;
		startDelay = _startDelay;
		startAng = _startAngle;
		motorRotation = Quaternion.Euler(transform.rotation.eulerAngles.x,startAng,transform.rotation.eulerAngles.z);
	}
}
