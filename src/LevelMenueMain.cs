/*
 * Builds the level-select screen. The background plane is positioned from the screen helper's
 * ratio and camera size, then 100 copies of the button prefab are laid out under the scene object
 * named ButtonContainer.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMenueMain : MonoBehaviour {
	public GameObject levelButton;
	List<LevelButtonMain> levelButtons;
	GameObject buttonContainer;
	GameObject frontPlane;



	void Start () {
		SetUpBg();
		SetupGUI();
	}
	
	public void SetupGUI(){
		this.buttonContainer = GameObject.Find("ButtonContainer");
		buttonContainer.transform.position = new Vector3(192.0f, 1.0f, 72.0f);
		this.levelButtons = new System.Collections.Generic.List<LevelButtonMain>();
		for(int i = 0; i < 100; i++){
			this.levelButtons.Add((GameObject.Instantiate(levelButton) as GameObject).GetComponent<LevelButtonMain>());
			this.levelButtons[i].transform.parent = buttonContainer.transform;
			// Ten buttons per row, 70 units apart: button 23 sits at x = 3 * 70 = 210, z = 2 * 70
			// = 140.
			this.levelButtons[i].transform.localPosition = new Vector3((float)(i % 10) * 70, 1.0f, (float)(Mathf.RoundToInt((float)(i / 10))) * 70);
		}
	}

	void SetUpBg () {
		GameObject.Find("BgPlane").transform.position = new Vector3(SingletonMB<ScreenHelper>.Instance.screenRatio * SingletonMB<ScreenHelper>.Instance.CAMERA_SIZE, 0, SingletonMB<ScreenHelper>.Instance.CAMERA_SIZE);
		GameObject.Find("GUI Text").active = false;
	}

}
