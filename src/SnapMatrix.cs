/*
 * Snaps a drawn gesture's vectors toward a grid of GRID_WIDTH by GRID_HEIGHT cells. It can also
 * toggle a field of marker objects laid out over the screen, and drop a blue marker at a point.
 * Awake clamps both cell sizes to at least 6. AlignGesture acts only when the gesture's size
 * exceeds 1.5 cells on both axes. On each axis, a zero extent is left alone, an extent under one
 * cell is shifted, and a larger one is scaled to the nearest whole number of cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SnapMatrix : SingletonMB<SnapMatrix>
{
	
	public GameObject marker, markerBlue;
	private List<GameObject> GridSpheres;
	private bool showingGrid;
	public bool useAlign = true;
	
	public float GRID_WIDTH = 12f;
	public float GRID_HEIGHT = 12f;	
	
	
		
		
	
	void Awake()
	{
		if (GRID_WIDTH < 6) {
			GRID_WIDTH = 6;
		}
		if (GRID_HEIGHT < 6) {
			GRID_HEIGHT = 6;
		}
	}
	
// Update is called once per frame
void Update ()
{
}
	
	private void ShowGrid()
	{
		
		// The first call spawns markers every cell step across the screen's pixel size, in the x/z
		// plane at height 3. Later calls toggle them all on and off.
		if (this.GridSpheres == null) {
			
			this.GridSpheres = new List<GameObject>();
			
			float xNum = 0;
			while (xNum <= Screen.width) {
				float yNum = 0;
				while (yNum <= Screen.height) {
					this.GridSpheres.Add(UnityEngine.Object.Instantiate(marker, new Vector3(xNum, 3, yNum), Quaternion.identity) as GameObject);
					yNum += GRID_HEIGHT;
				}
				xNum += GRID_WIDTH;
			}
			this.showingGrid = true;
		} else if (!this.showingGrid) {
			foreach (GameObject grid in this.GridSpheres) {
				grid.SetActiveRecursively(true);
			}
			this.showingGrid = true;
		} else {
			foreach (GameObject grid in this.GridSpheres) {
				grid.SetActiveRecursively(false);
			}
			this.showingGrid = false;
		}
	}
	
	
	
	public void SetMarker(Vector3 pos)
	{
		UnityEngine.Object.Instantiate(this.markerBlue, pos, Quaternion.identity);
	}
	
	
	public void AlignGesture(Gesture gesture, Vector2 _currentHeadPosition)
	{
		if(!useAlign)
			return;
		
		var originalSize = gesture.GetGestureSize(false);
		var newSize = gesture.GetGestureSize(true);
		
		var nSize = new Vector2();
		var dSize = new Vector2();
		// With 12-unit cells, both axes of the aligned size must exceed 18.
		if (newSize.y > GRID_HEIGHT * 1.5f && newSize.x > GRID_WIDTH * 1.5f)
		{
			
			if (Mathf.Abs(originalSize.x) == 0f)
			{
				dSize.x = 1;
			}
			else if (Mathf.Abs(originalSize.x) < GRID_WIDTH)
			{
				
				// Shifts each x by dSize times its magnitude. For example, original 6 and new 24
				// give dSize -0.25, so 8 becomes 6 and -8 becomes -10.
				dSize.x = -originalSize.x / newSize.x;
				for(int i = 0; i < gesture.vecCount;i++)
				{
					gesture.gVectors[i].x += dSize.x * Mathf.Abs(gesture.gVectors[i].x);			
				}
			}
			else
			{
				// For example, original 31 with 12-unit cells rounds 2.58 cells up to 3, giving 36
				// and a scale of about 1.16 on every x.
				nSize.x = Mathf.Round(originalSize.x / GRID_WIDTH) * GRID_WIDTH;
				dSize.x = nSize.x / originalSize.x;
				for(int i = 0; i < gesture.vecCount;i++)
				{
					gesture.gVectors[i].x *= dSize.x;			
				}
			}
				
			if (Mathf.Abs(originalSize.y) == 0f)
			{
				dSize.y = 1;
			}
			else if (Mathf.Abs(originalSize.y) < GRID_HEIGHT)
			{
								
				dSize.y = -originalSize.y / newSize.y;
				for(int i = 0; i < gesture.vecCount;i++)
				{
					gesture.gVectors[i].y += dSize.y * Mathf.Abs(gesture.gVectors[i].y);										
				}
			}
			else
			{
				nSize.y = Mathf.Round(originalSize.y / GRID_HEIGHT) * GRID_HEIGHT;
				dSize.y = nSize.y / originalSize.y;
				
				for(int i = 0; i < gesture.vecCount;i++)
				{
					gesture.gVectors[i].y *= dSize.y;			
				}
			}
				
		}

	}
	
	
	private bool SameSign(float a, float b)
	{
		// A zero in either argument counts as the same sign.
		return (a * b) >= 0f;
	}
	
	
	

}
