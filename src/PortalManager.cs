/*
 * Keeps the list of live portals, starting with scene objects tagged Portal, caps new ones at
 * MAX_PORTAL_COUNT, and mirrors the list size into the static PORTAL_COUNT. A drop entering a
 * portal is sent out of another one.
 */
using UnityEngine;
using System.Collections.Generic;

public class PortalManager : MonoBehaviour {
	public Transform portal;
	public static int MAX_PORTAL_COUNT = 2;
	
	public static int PORTAL_COUNT;
	
	List<PortalMain> portals;

	void Start () {
		PORTAL_COUNT = 0;
		portals = new System.Collections.Generic.List<PortalMain>();
		GameObject [] portalGos = GameObject.FindGameObjectsWithTag("Portal");
		foreach (GameObject go in portalGos) {
			portals.Add(go.GetComponent<PortalMain>());
		}
	}
	
	public void CreatePortal(DropMain _drop){
		Debug.Log("CREATE PORTAL in PortalManager");
		if(portals.Count >= MAX_PORTAL_COUNT){
			Debug.Log("THERE ARE " + MAX_PORTAL_COUNT + " PORTALS. THAT IS MAX.");
			return;
		}
		Vector2 g_center =  _drop.gesture.GetCenter();
		// The gesture's 2D centre maps x to x and y to z on the ground plane.
		Vector3 p_pos = new Vector3(g_center.x, 1.0f, g_center.y);

		Transform pGo = (Transform)Instantiate(this.portal, p_pos, Quaternion.identity);

		portals.Add(pGo.GetComponent<PortalMain>());
		portals[portals.Count - 1].SetUp(_drop);
		PORTAL_COUNT = GetPortalsCount();
	}
	
	public void HandlePortalEnter(PortalMain _portal , DropMain _drop){
		if(portals.Count < 2){	// this shouldnt happen anymore
			_drop.Die();
			return;
		}

		int i = 0;
		// Finds the first portal that is not the entered one: with [A, B], entering A exits at B,
		// and entering B exits at A.
		for (; i < portals.Count; i++){
			if(portals[i] != _portal){
				break;
			}
		}

		_drop.ExitPortal(portals[i].transform.position);
	}
	
	public int GetPortalsCount() {
		return portals.Count;
	}
	
	public void RemovePortal(PortalMain _portal){
		Debug.Log("RemovePortal");
		if(_portal.fixedPortal)
			return;
		_portal.Remove();
		portals.Remove(_portal);
		PORTAL_COUNT = GetPortalsCount();
	}
}
