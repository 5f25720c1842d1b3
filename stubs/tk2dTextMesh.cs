// Stand-in of the 2D Toolkit's text mesh component: it holds the text, colour and scale, and Commit
// writes the glyph's quad into the MeshFilter of its object, as the real one builds its mesh. There
// is no font: every character is one square quad.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	const float glyphSize = 20;

	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = new Vector3(1, 1, 1);
	Mesh mesh;

	// Vertices 0 and 1 are the bottom corners, 2 and 3 the top ones, left before right.
	public void Commit() {
		MeshFilter filter = gameObject.GetComponent<MeshFilter>();
		if (filter == null)
			return;
		if (mesh == null)
			mesh = new Mesh();
		float w = glyphSize * scale.x / 2;
		float h = glyphSize * scale.y / 2;
		mesh.vertices = new Vector3[] { new Vector3(-w, -h, 0), new Vector3(w, -h, 0), new Vector3(-w, h, 0), new Vector3(w, h, 0) };
		mesh.triangles = new int[] { 0, 2, 3, 0, 3, 1 };
		filter.mesh = mesh;
	}
}
