/*
 * Owns one trail object at a time. Enable destroys the previous trail, spawns a fresh copy of
 * trailObj just above this object and scales it once to the screen. The other methods act on that
 * current trail, which stays unset until Enable runs.
 */
using UnityEngine;

public class TrailsController : MonoBehaviour {
	
	public static float TRAIL_DURATION = 1f;
	
	
	public GameObject trailObj;
	private TimedTrailRenderer trail;
	
	void Start(){
		
	}
	void Update(){
		
	}
	
	public void DestroyTrail(TimedTrailRenderer _trail){
		if(_trail == null){
			return;
		}
		// Emission is stopped and the component disabled before the object itself is destroyed.
		_trail.emit = false;
		_trail.enabled = false;
		_trail.autoDestruct = true;
		Destroy(_trail.gameObject);
		
	}
	
	public void SetLifetime(float ltime){
		trail.lifeTime = ltime;
	}
	
	public float GetLifetime(){
		return trail.lifeTime;
	}
	
	public void Emit(bool emit = true){
		trail.emit = emit;
	}
	
	public void JumpTo(Vector3 _pos){
		trail.JumpTo( _pos);
	}
	
	public void Enable(){
		
		
		DestroyTrail(trail); //destroy last trail
		
		//New Trail
		GameObject trailObject = Instantiate(trailObj) as GameObject;
		trail = trailObject.GetComponent<TimedTrailRenderer>();
		
		//trail handling
		trailObject.transform.position = transform.position + new Vector3(0, 0.5f, 0);
		trailObject.transform.parent = transform;
		
		
		//show trail
		trail.enabled = true;
		trail.emit = true;
		trail.lifeTime = TRAIL_DURATION;
		
		if(!trail.sizeAdapted){
			//ADAPT SIZE
			
			float dpI =  SingletonMB<ScreenHelper>.Instance.screenSize.y / SingletonMB<ScreenHelper>.Instance.dpi; // DPI should be something like 160
			float _size = Mathf.Clamp(dpI, 2f, 4.7f);
			_size = MathExtensions.MapRange(_size, 2f, 4.7f, 0f, 1f);
			Debug.Log("sclr1: "+_size);
			_size = 1f + (1f - _size)*0.65f;
			Debug.Log("sclr2: "+_size);
				
				
			trail.AdaptSize(_size);
		}
	}

	public void DieAll(){
		DestroyTrail(trail);
	}
}
