/*
 * Keeps two alias transforms on the same local x and y as touchSphere, one shifted forward and one
 * back along local z by twice ScreenHelper's screenSizeCam.y. Start sets them once and Update
 * repeats the same placement each frame, so the aliases follow the sphere.
 */
using UnityEngine;

public class DropsMain : MonoBehaviour {
		
		public Transform touchSphere;
		public Transform touchSphereAliasUP;
		public Transform touchSphereAliasDOWN;
		
	void Start () {
			touchSphereAliasUP.transform.localPosition = new Vector3 (touchSphere.transform.localPosition.x, touchSphere.transform.localPosition.y, touchSphere.transform.localPosition.z + SingletonMB<ScreenHelper>.Instance.screenSizeCam.y*2);
			
			touchSphereAliasDOWN.transform.localPosition = new Vector3 (touchSphere.transform.localPosition.x, touchSphere.transform.localPosition.y, touchSphere.transform.localPosition.z - SingletonMB<ScreenHelper>.Instance.screenSizeCam.y*2) ;
		}

		void Update() {
			// The offset is read again every frame, so a change in screenSizeCam.y takes effect at
			// once. For example, screenSizeCam.y = 5 with the sphere at z = 3 puts UP at z = 13
			// and DOWN at z = -7.
			touchSphereAliasUP.transform.localPosition = new Vector3 (touchSphere.transform.localPosition.x, touchSphere.transform.localPosition.y, touchSphere.transform.localPosition.z + SingletonMB<ScreenHelper>.Instance.screenSizeCam.y*2);
			
			touchSphereAliasDOWN.transform.localPosition = new Vector3 (touchSphere.transform.localPosition.x, touchSphere.transform.localPosition.y, touchSphere.transform.localPosition.z - SingletonMB<ScreenHelper>.Instance.screenSizeCam.y*2) ;

			
		}

}
