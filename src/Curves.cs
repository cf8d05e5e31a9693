/*
 * Evaluates three kinds of 3D curve at a parameter t from 0 to 1: quadratic and cubic Bézier
 * segments, and a Catmull-Rom spline through a point array. Interp gives the position and Velocity
 * gives its derivative. GizmoDraw draws each curve with Unity gizmos as a 20-segment white
 * polyline, plus a blue line from the point at t along its velocity. Red control handles are also
 * drawn for the Bézier types.
 */
using UnityEngine;
using System;

[System.Serializable]
public class QuadBez {
   public Vector3 st;
   public Vector3 en;
   public Vector3 ctrl;
   
   public QuadBez(Vector3 st, Vector3 en, Vector3 ctrl)
   {
   	 	this.st = st;
   	 	this.en = en;
   	 	this.ctrl = ctrl;
   }

   public Vector3 Interp(float t)
   {
      float it = 1 - t;
      // Bernstein weights (1-t)², 2(1-t)t and t² sum to 1. At t = 0.5 the result is 0.25·st +
      // 0.5·ctrl + 0.25·en.
      return it * it * st + 2 * it * t * ctrl + t * t * en;
   }

   public Vector3 Velocity(float t)
   {
      // Derivative of Interp expanded as a line in t. At t = 0 it is 2·(ctrl − st), and at t = 1
      // it is 2·(en − ctrl).
      return (2 * st - 4*ctrl + 2*en) * t + 2 * ctrl - 2 * st;
   }

   public void GizmoDraw(float t)
   {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(st, ctrl);
        Gizmos.DrawLine(ctrl, en);
        
        Gizmos.color = Color.white;
        var prev = st;
        for(int i=1; i<=20; ++i)
        {
           float interp = i/20.0f;
           var next = Interp(interp);
           Gizmos.DrawLine(next, prev);
           prev = next;
        }
        
        Gizmos.color = Color.blue;
        var pos = Interp(t);
        // The tangent line's length is the raw velocity magnitude, not a unit length.
        Gizmos.DrawLine(pos, pos + Velocity(t));
       
   }
}

[System.Serializable]
public class CubicBez
{
	public Vector3 st;
	public Vector3 en;
	public Vector3 ctrl1;
	public Vector3 ctrl2;

	public CubicBez(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2)
	{
		this.st = st;
		this.en = en;
		this.ctrl1 = ctrl1;
		this.ctrl2 = ctrl2;
	}
	
   public Vector3 Interp(float t)
   {
      float it = 1 - t;
      // Cubic Bernstein weights. At t = 0.5 they are 0.125, 0.375, 0.375 and 0.125.
      return it * it * it * st +
             3 * it * it * t * ctrl1 +
             3 * it * t * t * ctrl2 +
             t * t * t * en;
   }

   public Vector3 Velocity(float t)
   {
      // Derivative expanded as a quadratic in t. At t = 0 only the constant term remains: 3·(ctrl1
      // − st).
      return (-3 * st + 9 * ctrl1 -9 * ctrl2 +3 * en) * t * t + 
             (6 * st - 12 * ctrl1 + 6 * ctrl2) * t -
             3 * st + 3 * ctrl1;
   }

   public void GizmoDraw(float t)
   {
        Gizmos.color = Color.red;
        // Only the handles st–ctrl1 and ctrl2–en are drawn, with no line from ctrl1 to ctrl2.
        Gizmos.DrawLine(st, ctrl1);
        Gizmos.DrawLine(ctrl2, en);
        
        Gizmos.color = Color.white;
        var prev = st;
        for(int i=1; i<=20; ++i)
        {
           float interp = i/20.0f;
           var next = Interp(interp);
           Gizmos.DrawLine(next, prev);
           prev = next;
        }
        
        Gizmos.color = Color.blue;
        var pos = Interp(t);
        Gizmos.DrawLine(pos, pos + Velocity(t));
       
   }
}

[System.Serializable]
public class CRSpline {
   public Vector3[] pts;
   
   /// <summary>
   /// Copies the array, so later edits to the caller's array do not change the spline.
   /// </summary>
   public CRSpline(params Vector3[] pts)
   {
     this.pts = new Vector3[pts.Length];
     Array.Copy(pts, this.pts, pts.Length);
   }
   
   public Vector3 Interp(float t)
   {
     // Each section uses four consecutive points, so N points give N−3 sections and at least four
     // points are needed. Example: 6 points and t = 0.5 give 3 sections, currPt 1 and u 0.5, using
     // pts[1..4]. The Min keeps t = 1 in the last section with u = 1 instead of indexing past the
     // end.
     int numSections = pts.Length - 3;
     int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
     float u = t * numSections - currPt;
    
     Vector3 a = pts[currPt];
     Vector3 b = pts[currPt + 1];
     Vector3 c = pts[currPt + 2];
     Vector3 d = pts[currPt + 3];
     
     // Catmull-Rom polynomial: u = 0 returns b and u = 1 returns c. The curve therefore passes
     // through every point except the first and last.
     return .5f * (
       (-a + 3f * b - 3f * c + d) * (u * u * u)
       + (2f * a - 5f * b + 4f * c - d) *(u * u)
       + (-a + c) * u 
       + 2f * b
     );
     
   }
   
   public Vector3 Velocity(float t)
   {
     int numSections = pts.Length - 3;
     int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
     float u = t * numSections - currPt;  
    
     Vector3 a = pts[currPt];
     Vector3 b = pts[currPt + 1];
     Vector3 c = pts[currPt + 2];
     Vector3 d = pts[currPt + 3];

     // Derivative with respect to the section-local u, using the same section lookup as Interp. At
     // u = 0 it is (c − a)/2.
     return 1.5f * (-a + 3f * b - 3f * c + d)* (u * u)
            + (2f * a - 5f * b + 4f * c - d) * u
            + .5f * c - .5f * a;
   }

   public void GizmoDraw(float t)
   {
     Gizmos.color = Color.white;
       
     // Sampling starts at Interp(0), which is pts[1], because the spline begins at the second
     // point.
     var prev = Interp(0);
     for(int i=1; i<=20; ++i)
     {
        float interp = i/20.0f;
        var next = Interp(interp);
        Gizmos.DrawLine(next, prev);
        prev = next;
     }
        
     Gizmos.color = Color.blue;
     var pos = Interp(t);
     Gizmos.DrawLine(pos, pos + Velocity(t));
   }
}
