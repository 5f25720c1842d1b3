/*
 * Builds a mesh of maxRects character-sized quads at random screen positions with random vertex
 * colours. Each LateUpdate rebuilds it from scratch and draws it with the renderer's material at
 * the identity transform.
 */
using UnityEngine;

public class LetterRenderer : MonoBehaviour
{
	const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
	const float charWidth = 1f;
	const float charHeight = 1f;
	const float charX = 0f;
	const float charY = 0f;
	
	static int maxRects = 0;

	LetterRenderer ()
	{
	}

	public static int NumberOfLetters
	{
		get { return Letter.NumberOfLetters; }
	}
		
	public TextAsset fontText;
	public Texture2D fontTexture;
	

	public static void MakeLetters()
	{
	}
	
	public static void ClearLetters()
	{
		maxRects = 0;
	}

	float variance ()
	{
		return 0f;
	}
	
	Mesh mesh;

	void Start ()
	{		

		mesh = new Mesh ();
		
		UpdateMesh ();
	}

	/// <summary>
	/// Quad i owns vertices 4i to 4i+3 (bottom-left, bottom-right, top-left, top-right) and
	/// triangle slots 6i to 6i+5, drawn as (0,2,3) and (0,3,1). For i = 1, that is vertices 4 to 7
	/// and slots 6 to 11.
	/// </summary>
	void UpdateMesh ()
	{
		Vector3[] verts = new Vector3[4 * maxRects];
		Vector3[] normals = new Vector3[4 * maxRects];
		Vector2[] uvs = new Vector2[4 * maxRects];
		int[] tris = new int[6 * maxRects];
		Color[] colors = new Color[4 * maxRects];
		
		for (int i = 0; i < maxRects; i++) {
			// Random.Range on ints excludes the upper bound, so x is 0..959 and y is 0..639. Each
			// quad spans 28 by 26 units at scale 1.
			int x = Random.Range (0, 960);
			int y = Random.Range (0, 640);
			float scale = 1;
			
			int screenCharWidth = (int)(28 * scale);
  			int screenCharHeight = (int) (26 * scale);
			
			verts[0 + i * 4] = new Vector3 (x + variance (), y + variance (), 0);
			verts[1 + i * 4] = new Vector3 (x + screenCharWidth + variance (), y + variance (), 0);
			verts[2 + i * 4] = new Vector3 (x + variance (), y + screenCharHeight + variance (), 0);
			verts[3 + i * 4] = new Vector3 (x + screenCharWidth + variance (), y + screenCharHeight + variance (), 0);
			
			tris[0 + i * 6] = 0 + i * 4;
			tris[1 + i * 6] = 2 + i * 4;
			tris[2 + i * 6] = 3 + i * 4;
			
			tris[3 + i * 6] = 0 + i * 4;
			tris[4 + i * 6] = 3 + i * 4;
			tris[5 + i * 6] = 1 + i * 4;
			
			// Each quad maps the full texture, from 0 to 1 in both directions.
			uvs[0 + i * 4] = new Vector2 (charX, charY);
			uvs[1 + i * 4] = new Vector2 (charX + charWidth, charY);
			uvs[2 + i * 4] = new Vector2 (charX, charY + charHeight);
			uvs[3 + i * 4] = new Vector2 (charX + charWidth, charY + charHeight);
			
		}
		
		for (int j = 0; j < normals.Length; j++) {
			normals[j] = Vector3.up;
			colors[j] = new Color((Random.Range(0f,1f)), (Random.Range(0f,1f)), (Random.Range(0f,1f)), (Random.Range(0f,1f)));
		}
		
		
		// Clear comes first so the new triangles are not checked against the previous vertex
		// count.
		mesh.Clear ();
		mesh.vertices = verts;
		mesh.triangles = tris;
		mesh.normals = normals;
		mesh.colors = colors;
		mesh.uv = uvs;

		mesh.RecalculateNormals();
		
		mesh.Optimize();
	}

	void LateUpdate ()
	{
		Vector3 pos = new Vector3 (0, 0, 0);
		Vector3 scale = new Vector3 (1, 1, 1);
		Quaternion rot = Quaternion.identity;
		
		UpdateMesh();
		
		Graphics.DrawMesh (mesh, Matrix4x4.TRS (pos, rot, scale), renderer.material, 0);
	}

	void Update ()
	{
	}
	
}
