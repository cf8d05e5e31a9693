/*
 * Splits a simple 2D polygon into triangles by ear clipping and returns them as vertex index
 * triples. Triangulate first orders the vertices counter-clockwise using the signed Area. It then
 * repeatedly uses Snip to find a convex vertex whose triangle holds no other remaining vertex.
 * Each such triangle is emitted and its vertex removed until three vertices remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class Triangulator
{
	private List<Vector2> m_points= new List<Vector2>();
	public Triangulator( Vector2[] points )
	{
		m_points = new List<Vector2>(points);	
	}
	
	public int[] Triangulate()
	{
		List<int> indices = new List<int>();
		
		int n = m_points.Count;
		
		// Fewer than three points give an empty array.
		if (n < 3)
			return indices.ToArray();

		int[] V = new int[n];
		// V maps the working polygon to the original point indices. It is reversed when the signed
		// area is not positive, so the loop always walks counter-clockwise.
		if (Area() > 0) {
			for (int v = 0; v < n; v++)
				V[v] = v;
		}
		else {
			for (int v = 0; v < n; v++)
				V[v] = (n - 1) - v;
		} 
		
		int nv = n;
		
		// Guard: if 2·nv tries in a row find no ear, the triangles found so far are returned,
		// unreversed.
		int count = 2 * nv;
		
		/*  remove nv-2 Vertices, creating 1 triangle every time */
		int nc = 0;
		int v2 = nv-1;
		
		while (nv > 2)
		{
			/* if we loop, it is probably a non-simple polygon */
			if ((count--) <= 0)
				return indices.ToArray();
			
			//****    Three consecutive vertices in current polygon, <u,v,w> 
            int v0 = v2;
			if (nv <= v0) 
				v0 = 0;     /* indices for */
			
            v2 = v0 +1;
			if (nv <= v2) 
				v2 = 0;     /* next vertex */
			
            int v3 = v2 +1;
			if (nv <= v3) 
				v3 = 0;     
			
			if (Snip(v0,v2,v3,nv,V))
			{
					int A, B, C;
					A = V[v0];     
					B = V[v2];    
					C = V[v3];     
					indices.Add(A);
			       	indices.Add(B);
			       	indices.Add(C);

		            nc++;
					
					/* remove v from the remaining polygon */
					var s = v2;
					// Removes the clipped middle vertex by shifting the later entries of V left.
					for( int v = v2+1; v<nv; v++)
					{
						V[s]=V[v];
						s++;
					}
					nv--;
					
					/* resest error detection counter */
				 	count = 2 * nv;
				}
			}
		// Reversing the list also turns each triple into C,B,A, which is clockwise and
		// front-facing in Unity. For example, the square (0,0),(1,0),(1,1),(0,1) builds
		// [3,0,1,1,2,3] and returns [3,2,1,1,0,3].
		indices.Reverse();
		return indices.ToArray();;
	}
			
	private float Area ()
	{
		int n = m_points.Count;
		float A = 0.0f;
		
		var p = n-1;
		// Shoelace sum. p starts at n−1 so the closing edge is included, and p=q++ keeps p one
		// step behind q. A positive result means counter-clockwise with y up.
		for(int q=0; q<n; p=q++)
		{
			Vector2 pval = m_points[p];
			Vector2 qval = m_points[q];
			A += pval.x * qval.y - qval.x * pval.y;
		}
		return (A * 0.5f);
	}
			
	private bool Snip (int u, int v, int w, int n, int[] V)
	{
		int p;
		Vector2 A = m_points[V[u]];
		Vector2 B = m_points[V[v]];
		Vector2 C = m_points[V[w]];
		// Rejects the vertex when the cross product is below Epsilon, meaning it is reflex or
		// collinear.
		if ( Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))) )
			return false;
		for (p=0;p<n;p++)
		{
			if( (p == u) || (p == v) || (p == w) )
				continue;
			Vector2 P = m_points[V[p]];
			if (InsideTriangle(A,B,C,P))
				return false;
		}
		return true;
	}

	private bool InsideTriangle (Vector2 A, Vector2 B, Vector2 C, Vector2 P)
	{
		 /*  This function decides if P is contained in the triangle
            defined by A, B, C.
         */
		
		 float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
         float cCROSSap, bCROSScp, aCROSSbp;

         ax = C.x - B.x;  ay = C.y - B.y;
         bx = A.x - C.x;  by = A.y - C.y;
         cx = B.x - A.x;  cy = B.y - A.y;
         apx= P.x - A.x;  apy= P.y - A.y;
         bpx= P.x - B.x;  bpy= P.y - B.y;
         cpx= P.x - C.x;  cpy= P.y - C.y;

         aCROSSbp = ax*bpy - ay*bpx;
         cCROSSap = cx*apy - cy*apx;
         bCROSScp = bx*cpy - by*cpx;

       	 // P is inside when it lies left of all three edges of the counter-clockwise triangle. A
       	 // point exactly on an edge counts as inside, so it also blocks the ear.
       	 return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
	}
}
