/*
 * Exposes color and scale as plain fields so animations can drive a tk2d sprite or text mesh on
 * the same object; every frame, edit mode included, changed values are pushed to whichever
 * component is present.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dAnimationAdapter : MonoBehaviour {

	private tk2dBaseSprite sprite;
	private tk2dTextMesh textMesh;
	
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	void Start () {
		sprite = GetComponent<tk2dBaseSprite>();
		textMesh = GetComponent<tk2dTextMesh>();
		
		if(sprite != null)
		{
			color = sprite.color; 			
		}
		
		// If both components exist, the text mesh's color becomes the starting value.
		if(textMesh != null)
		{
			color = textMesh.color;			
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		DoUpdate();
	}
	
	void DoUpdate () 
	{

		if(sprite != null)	
		{
			if(sprite.color != color || sprite.scale != scale)
			{
				sprite.color = color;
				sprite.scale = scale;
			}
		}
		
		if(textMesh != null)	
		{
			if(textMesh.color != color || textMesh.scale != scale)
			{
				if(textMesh.color != color)
					textMesh.color = color;
				
				if(textMesh.scale != scale)
					textMesh.scale = scale;
				
				// Commit is called once after both fields are written, and only when something
				// changed.
				textMesh.Commit();
			}
		}
	}
}
