/*
 * Builds one four-vertex quad mesh sized by Wymiary, placed so that the corner or center chosen by
 * Zaczepienie sits at Pozycja, and textured from a UV rectangle. Build allocates the arrays and
 * the mesh, then calls UpdateColors, UpdateSize and UpdateUVs. Each of those three rewrites one
 * mesh channel in place. None of them may run before Build, which Awake calls. SetStartUV moves
 * the UV window without rebuilding, which lets another component switch between regions of one
 * texture.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]  
[RequireComponent(typeof(MeshRenderer))]  
public class FastGUITextureC : MonoBehaviour {
	public enum eZaczepienie {LewyGorny=0,PrawyGorny,LewyDolny,PrawyDolny,Center}
	public eZaczepienie Zaczepienie=eZaczepienie.LewyGorny;
	Vector3[] newVertices;
	Vector3[] newNormals;
	
	Color[] newColors;
	int[] newTriangles;
	Vector2[] newUVs;
	
	Mesh mesh;


	public Vector2 UvStart=new Vector2(0,0);
	public Vector2 UvWidth=new Vector2(0,0);
	public Vector2 Pozycja=new Vector2(0,0);
	public Vector2 Wymiary=new Vector2(0,0);
	
	float org_pos;
	
	void Awake() {
		
		Build ();
	}

	public void Build() {
		
		newVertices = new Vector3[4];
		newNormals = new Vector3[4];
		newUVs = new Vector2[4];
		newTriangles=new int[6];
		
		newColors = new Color[4];
		
		newColors[0] = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		newColors[1] = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		newColors[2] = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		newColors[3] = new Color(1.0f, 1.0f, 1.0f, 1.0f); 
		
		
		// Fill in Triangles with vertices
		newTriangles[0] = 0;
		newTriangles[1] = 1;
		newTriangles[2] = 3;	
		
		// Vertices run top-left, top-right, bottom-right, bottom-left, so both triangles 0-1-3 and
		// 1-2-3 wind clockwise when seen from negative z.
		newTriangles[3] = 1;
		newTriangles[4] = 2;
		newTriangles[5] = 3;		




		// The mesh is created and assigned once, and later Build calls clear and refill it.
		if(!mesh) {
			mesh = new Mesh();
			
			(GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = mesh;
		}
		mesh.Clear();
		mesh.vertices = newVertices;
		mesh.normals = newNormals;
		
		

		UpdateColors(1);
		UpdateSize();
		UpdateUVs(); 
		
		mesh.subMeshCount=1;
		mesh.SetTriangles(newTriangles, 0);
		mesh.RecalculateBounds();		
	
	}



	public void SetStartUV(Vector2 startUV) {
		UvStart=startUV;
		UpdateUVs();

	}

	/// <summary>
	/// V is measured down from the texture's top edge: UvStart (0.25,0) with UvWidth (0.25,0.5)
	/// maps the quad to u 0.25–0.5 and v 1.0–0.5.
	/// </summary>
	public void UpdateUVs() {
		
		// Fill in UV's
		
		newUVs[0] = new Vector2(UvStart.x+0,1.0f-UvStart.y-0);
		newUVs[1] = new Vector2(UvStart.x+UvWidth.x,1.0f-UvStart.y-0);
		newUVs[2] = new Vector2(UvStart.x+UvWidth.x,1.0f-UvStart.y-UvWidth.y);
		newUVs[3] = new Vector2(UvStart.x+0,1.0f-UvStart.y-UvWidth.y);
		mesh.uv = newUVs;

		
	}
	
	/// <summary>
	/// Only alpha changes, and the vertex colors stay white.
	/// </summary>
	public void UpdateColors(float alpha) {
		newColors[0].a=alpha;
		newColors[1].a=alpha;
		newColors[2].a=alpha;
		newColors[3].a=alpha;
		mesh.colors = newColors;
		
	}
	
	
	/// <summary>
	/// The quad extends right and down from its top-left vertex, and the anchor shifts that corner
	/// so Pozycja lands on the chosen point. With Wymiary (4,2), Pozycja (0,0) and Center, the
	/// top-left moves to (-2,1).
	/// </summary>
	public void UpdateSize() {
		
		newVertices[0] = new Vector3(0, 0,0);
		newVertices[1] = new Vector3(	Wymiary.x, 0,0);
		newVertices[2] = new Vector3(	Wymiary.x, -Wymiary.y,0);
		newVertices[3] = new Vector3(	0,-Wymiary.y,0);
		
		Vector2 org_point=Pozycja;
		switch(Zaczepienie) {
		case eZaczepienie.Center: org_point.x-=Wymiary.x/2;org_point.y+=Wymiary.y/2; break;
		case eZaczepienie.PrawyGorny: org_point.x-=Wymiary.x; break;
		case eZaczepienie.LewyDolny: org_point.y+=Wymiary.y; break;
		case eZaczepienie.PrawyDolny: org_point.x-=Wymiary.x; org_point.y+=Wymiary.y; break;
		default: break;
		}

		newVertices[0].x+=org_point.x;
		newVertices[0].y+=org_point.y;
		newVertices[1].x+=org_point.x;
		newVertices[1].y+=org_point.y;
		newVertices[2].x+=org_point.x;
		newVertices[2].y+=org_point.y;
		newVertices[3].x+=org_point.x;
		newVertices[3].y+=org_point.y;
		
		mesh.vertices = newVertices;
	}
	
	/// <summary>
	/// Rebuilding whenever the editor draws this selected object's gizmos shows inspector edits to
	/// size, anchor and UVs immediately.
	/// </summary>
	void OnDrawGizmosSelected() {
		
		Build();
		
	}

	
	
}
