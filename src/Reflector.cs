/*
 * Turns a drawn gesture polygon into a solid mesh collider tagged Reflector. CreateReflector takes
 * the polygon from the drop's gesture, extrudes it into a closed prism ten units deep and attaches
 * it as the object's mesh and MeshCollider. A MeshRenderer is added only when showDebugMesh is
 * set. Die removes the associated drop along with this object.
 */
using UnityEngine;

public class Reflector : MonoBehaviour {
		
	public Gesture gesture;
	public DropMain drop;
	
	bool showDebugMesh = false;
	
	void Start () {
		tag = "Reflector";
		// Rotating 90 degrees about x turns the mesh's local y into world z, matching gesture
		// points laid out on the x-z plane.
		transform.Rotate(new Vector3(90, 0,0));
		transform.position = new Vector3(transform.position.x, 2, transform.position.z);
	}
	
	Mesh CreateMesh(Vector2[] poly){
		
		// The triangulation and face winding below expect a clockwise outline, so any other
		// outline is reversed in place.
		if(!PolyClockwise(poly)){
            System.Array.Reverse(poly);
        }
		
		Triangulator tr = new Triangulator(poly);
        int[] indices = tr.Triangulate();
		
		Mesh msh = new Mesh();
        // The first half holds the outline at z = -5 and the second half the same outline at z =
        // 5.
        Vector3[] vertices = new Vector3[poly.Length * 2];
		
        for (int i = 0; i < poly.Length; i++){
            vertices[i].x = poly[i].x;
            vertices[i].y = poly[i].y;
            vertices[i].z = -5;
			
            vertices[i + poly.Length].x = poly[i].x;
            vertices[i + poly.Length].y = poly[i].y;
            vertices[i + poly.Length].z = 5;
        }

		
		// Room for both caps plus two triangles per edge; a four-point outline needs 24 side
		// indices.
		int[] trinagles = new int[indices.Length * 2 + (poly.Length * 6)];
        int trianglePos = 0;
		
        for (int i = 0; i < indices.Length; i += 3){
            // Front cap indices are reversed so this cap faces the opposite way from the back cap.
            trinagles[i] = indices[i + 2];
            trinagles[i + 1] = indices[i + 1];
            trinagles[i + 2] = indices[i];
        }

        trianglePos += indices.Length;
        for (int i = 0; i < indices.Length; i += 3){
            trinagles[trianglePos + i] = indices[i] + poly.Length;
            trinagles[trianglePos + i + 1] = indices[i + 1] + poly.Length;
            trinagles[trianglePos + i + 2] = indices[i + 2] + poly.Length;
        }

        trianglePos += indices.Length;
		for(int i = 0; i < poly.Length; i++){
						
			// The modulo closes the loop by joining the last point back to point 0.
			int indOffs = (i+1)%poly.Length;
			trinagles[trianglePos+0] = i;
			trinagles[trianglePos+1] = i+poly.Length;
			trinagles[trianglePos+2] = indOffs;

			trinagles[trianglePos+5] = indOffs;
			trinagles[trianglePos+4] = indOffs+poly.Length;
			trinagles[trianglePos+3] = i+poly.Length;	
			
			trianglePos += 6;
		}
		
        msh.vertices = vertices;
        msh.triangles = trinagles;
		msh.RecalculateNormals();
        msh.RecalculateBounds();
        msh.Optimize();

        return msh;
	}
	
	
	
	
	//Is Clockwise
    bool PolyClockwise(Vector2[] pointList){
        float signed = 0;
        for(int i = 0; i < (pointList.Length - 1); i++){
            Vector2 v1 = new Vector2(pointList[i].x - pointList[0].x, pointList[i].y - pointList[0].y);
            Vector2 v2 = new Vector2(pointList[i + 1].x - pointList[0].x, pointList[i + 1].y - pointList[0].y);
            // Sums negated 2D cross products of a fan from point 0; e.g. (0,0),(1,0),(0,1) sums to
            // -1, so this counterclockwise triangle reports false.
            signed += v1.x * -v2.y - v2.x * -v1.y;
        }
        return (signed > 0); 
    }
	
	public void CreateReflector(DropMain _drop){
		drop = _drop;
		gesture = drop.gesture;
		
		Mesh msh = CreateMesh(gesture.Get2DPolygon());
		
		if(showDebugMesh){
			gameObject.AddComponent(typeof(MeshRenderer));
		}
		
		MeshFilter mf = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
        mf.mesh = msh;

        gameObject.AddComponent(typeof(MeshCollider));
        gameObject.GetComponent<MeshCollider>().sharedMesh = msh;     
	}
	
	public void Die(){
		drop.Die();
		Destroy(gameObject);
	}
}
