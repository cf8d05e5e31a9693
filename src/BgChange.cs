/*
 * Lets the player swap the material on this object's renderer from an on-screen column of seven
 * buttons, drawn only while showGUI is set; each button passes its matching material field to
 * ChangeBg.
 */
using UnityEngine;

public class BgChange : MonoBehaviour {

	public bool showGUI = false;
	public Material mat1;
	public Material mat2;
	public Material mat3;
	public Material mat4;
	public Material mat5;
	public Material mat6;
	public Material mat7;
	void Start () {
	
	}
	void OnGUI(){
	if (showGUI == true) {
		// Buttons are 60 pixels tall and spaced 70 apart starting at y = 20, so the seventh sits
		// at y = 440.
		if(GUI.Button(new Rect(20,20,60,60),"1")){
			ChangeBg(mat1);
		}
		
		if(GUI.Button(new Rect(20,90,60,60),"2")){
			ChangeBg(mat2);
		}
		if(GUI.Button(new Rect(20,160,60,60),"3")){
			ChangeBg(mat3);
		}
		if(GUI.Button(new Rect(20,230,60,60),"4")){
			ChangeBg(mat4);
		}
		if(GUI.Button(new Rect(20,300,60,60),"5")){
			ChangeBg(mat5);
		}
		if(GUI.Button(new Rect(20,370,60,60),"6")){
			ChangeBg(mat6);
		}
		if(GUI.Button(new Rect(20,440,60,60),"7")){
			ChangeBg(mat7);
		}
		}

	

		}
	// Update is called once per frame
	void Update () {
	
	}
	void ChangeBg(Material mat){

		gameObject.renderer.material = mat;

		}
}
