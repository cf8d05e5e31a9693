/*
 * Shows one portal as two stacked circle sprites from the circle factory, a plain one and a
 * spinning spiral. Scene-placed fixed portals set themselves up on start, while the others wait
 * for PortalManager to call SetUp with the drop whose gesture made them, and that drop is
 * consumed. Touching any collider not tagged Drop asks PortalManager for removal, which shrinks
 * the sprites and then destroys them.
 */
using UnityEngine;
using System.Collections;

public class PortalMain : MonoBehaviour {

	public bool fixedPortal;

	Color myColor = Color.black;
	
	tk2dSprite frontCircle;
	tk2dSprite spiralCircle;

	float radius;
	
	float scaler;

	DropMain myDrop;
	GameObject spiralGo;
	GameObject fcGo;




	void Start () {
		if(fixedPortal){
			// In debugging, the factory is initialised here and setup waits half a second, and
			// only this path adds to the shared portal count.
			if(MainGame.DEBUGGING){
				SingletonMB<CircleFACTORY>.Instance.Init();
				Invoke("SetUpFixed", 0.5f);
			}else{
				SetUp();
			}
		}
		SingletonMB<AudioManager>.Instance.PlayPortalCreatedSound(transform.position, 0.55f);
	}

	void SetUpFixed () {
		SetUp();
		PortalManager.PORTAL_COUNT ++;
	}

	public void SetUp(DropMain _drop = null) {
		scaler = 1.0f;
		if(_drop != null) {
			myDrop = _drop;
			radius = myDrop.gesture.portalRadius;
			// The collider radius is 0.49 of this scale, so a gesture radius of 40 gives an
			// 80-wide portal whose trigger reaches about 39.2 units.
			transform.localScale = new Vector3(radius * 2, 1.0f, radius * 2);
			(transform.collider as SphereCollider).radius = 0.49f;
			if(SingletonMB<ScreenHelper>.Instance.isRetina) {
				radius += 10;
			} else {
				radius += 5;
			}
			scaler = 1.0f;
			myDrop.Die();
			myDrop = null;
		}
		StartCoroutine("DrawSpritesAndAnimate");
	}

	IEnumerator DrawSpritesAndAnimate() {
		fcGo = SingletonMB<CircleFACTORY>.Instance.GetCircle(((int)(transform.localScale.x * scaler)), myColor, "portalCircle", CircleFACTORY.CircleType.PLAIN_WHITE);
		fcGo.transform.parent = transform.parent;
		fcGo.transform.position = new Vector3(transform.position.x, 3.55f, transform.position.z);
		frontCircle = fcGo.GetComponent<tk2dSprite>();
		
		spiralGo = SingletonMB<CircleFACTORY>.Instance.GetCircle(((int)(transform.localScale.x * scaler)), myColor, "spiralCircle", CircleFACTORY.CircleType.SPIRAL);
		spiralGo.transform.parent = transform.parent;
		spiralGo.transform.position = new Vector3(transform.position.x, 3.75f, transform.position.z);
		spiralCircle = spiralGo.GetComponent<tk2dSprite>();
		spiralCircle.color = Color.white;
		
		// The ease type is global and also applies to the two scale-from tweens below.
		Go.defaultEaseType = GoEaseType.Spring;
		fcGo.transform.scaleFrom(0.25f, Vector3.zero, true);
		spiralGo.transform.scaleFrom(0.35f, Vector3.zero, true);
		Go.to(spiralGo.transform, 2, new GoTweenConfig().eulerAngles(new Vector3(0.0f, 1000, 0), true).setEaseType(GoEaseType.QuadInOut));
		yield return null;
	}

	void OnTriggerEnter (Collider other) {
		if(other.tag != "Drop"){
			Object obj = Object.FindObjectOfType(typeof(PortalManager));
			(obj as PortalManager).RemovePortal(this);
		}
	}
	
	void Die () {
		if(myDrop != null){
			myDrop.Die();
			myDrop = null;
		}
		if(frontCircle != null){
			Destroy(frontCircle.gameObject);
		}
		if(spiralCircle != null){
			Destroy(spiralCircle.gameObject);
		}
		Destroy(gameObject);

	}
	public void Remove () {
		StopAllCoroutines();
		
		Go.defaultEaseType = GoEaseType.ElasticInOut;
		fcGo.transform.scaleTo(0.15f, Vector3.zero);
		spiralGo.transform.scaleTo(0.2f, Vector3.zero);

		// Die runs at 0.21 s, just after the slower 0.2 s shrink ends; Remove relies on SetUp
		// having created both sprites.
		Invoke("Die", 0.21f);
		SingletonMB<AudioManager>.Instance.PlayPortalDeletedSound(transform.position, 0.55f);
	}
}
