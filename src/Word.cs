/*
 * Chains Letter objects into a Word whose first letter wanders while each later one follows the
 * one before, and each frame rebuilds one mesh joining the letters' quads. Removing, hit-driven
 * break-up and merging hand letters to new Words through CreateWord, which adds each letter to
 * Letter.LivingLetters, so code that moves letters subtracts first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Word : MonoBehaviour {
	/// <summary>
	/// Parent for every Word, found by name on the first CreateWord and then cached.
	/// </summary>
	private static GameObject words = null;
	/// <summary>
	/// The head letter gets Wander; any other gets Follow aimed at target, which must then be
	/// non-null.
	/// </summary>
	private static Letter MakeOneLetter(char c, bool head, Vector3 pos, Letter target, GameObject letterPrefab, Color color) {
		Letter ltr = Letter.CreateLetter(c, letterPrefab);
		if (head) {
			ltr.gameObject.AddComponent<Wander>();
		}
		else {
			Follow follow = ltr.gameObject.AddComponent<Follow>();
			follow.Target = target.transform;
			follow.AvoidsWall = false;
		}
		ltr.gameObject.transform.position = pos;
		ltr.Orientation = 0.0f;
		ltr.Color = color;
		return ltr;
	}
	/// <summary>
	/// Copies the letters into the new Word's own list, so callers may reuse theirs; the list must
	/// be non-empty, and the first letter's position is returned.
	/// </summary>
	public static Vector3 CreateWord(List<Letter> letterList) {
		GameObject o;
		string letterChars = string.Empty;
		foreach (var ltr in letterList) {
			letterChars += ltr.Character;
		}
		o = new GameObject(letterChars);
		if (words == null) {
			words = GameObject.Find("words");
		}
		o.transform.parent = words.transform;
		var w = o.AddComponent<Word>();
		w.meshRenderer = o.AddComponent<MeshRenderer>();
		Material material = new Material(Shader.Find("tk2d/BlendVertexColor"));
		w.meshRenderer.material = material;
		w.meshFilter = o.AddComponent<MeshFilter>();
		w.mesh = new Mesh();
		w.meshFilter.mesh = w.mesh;
		foreach (Letter ltr in letterList) {
			w.Add(ltr);
			Letter.LivingLetters++;
		}
		return letterList[0].Position;
	}
	/// <summary>
	/// Lays the letters out 20 units apart along x and returns the last one's position: "cat" from
	/// (0,0) ends at (40,0,0). characters must be non-empty.
	/// </summary>
	public static Vector3 CreateWord(string characters,
	                                    Vector2 startPos, 
	                                    GameObject letterPrefab, 
	                                    Color color) {
		 var letters = new List<Letter>();
		 Vector3 pos = startPos;
		 Letter prev_letter = Word.MakeOneLetter(characters[0], true, pos, null, letterPrefab, color);
		 letters.Add(prev_letter);
		 for (int i=1; i<characters.Length; ++i) {
			pos += new Vector3(20,0,0);
			Letter letter = MakeOneLetter(characters[i], false, pos, prev_letter, letterPrefab, color);
			letters.Add(letter);
			prev_letter = letter;
		 }
		 CreateWord(letters);
		 return pos;
	 }
	
	private List<Letter> letters = new List<Letter>();
	public string Characters {
		get {
			string word = string.Empty;
			foreach (var letter in letters) {
				word += letter.Character;
			}
			return word;
		}
	}
	/// <summary>
	/// Only the stored letter is lowered, so character must be lower case to match; the first match
	/// in list order wins.
	/// </summary>
	Letter LetterWithCharacter(char character) {
		foreach (var letter in letters) {
			if (Char.ToLower(letter.Character) == character)
				return letter; 
		}
		return null;
	}
	
	private Mesh mesh;
	private MeshRenderer meshRenderer;
	private MeshFilter meshFilter;
	void UpdateMesh() {
		Vector3[] vertices = new Vector3[4*letters.Count];
		Vector3[] normals = new Vector3[4*letters.Count];
		Vector2[] uv = new Vector2[4*letters.Count];
		Int32[] triangles = new Int32[6*letters.Count * 2];
		Color[] colors = new Color[4*letters.Count];
		Vector3 loffset = new Vector3(0, 0, 0.001f);
		for (int i=0; i<letters.Count; ++i) {
			try {
				GameObject go = letters[i].gameObject;
				MeshFilter filter = go.GetComponent<MeshFilter>();
				Mesh letterMesh = filter.sharedMesh;
				
				Quaternion rotation = go.transform.rotation;
				// The letter mesh's first four vertices, rotated and moved to the letter's world
				// position, pushed 0.001 along z.
				vertices[0 + i * 4] = rotation * letterMesh.vertices[0] + letters[i].transform.position  + loffset;
				vertices[1 + i * 4] = rotation * letterMesh.vertices[1] + letters[i].transform.position  + loffset;
				vertices[2 + i * 4] = rotation * letterMesh.vertices[2] + letters[i].transform.position  + loffset;
				vertices[3 + i * 4] = rotation * letterMesh.vertices[3] + letters[i].transform.position  + loffset;
				uv[0 + i * 4] = new Vector2(0, 0);
				uv[1 + i * 4] = new Vector2(1, 0);
				uv[2 + i * 4] = new Vector2(0, 1);
				uv[3 + i * 4] = new Vector2(1, 1);
				// The letter's six indices are shifted by i*4 to point at its own vertex slots;
				// for letter 1 they fill slots 12 to 17.
				triangles[0 + i*(6*2)] = letterMesh.triangles[0]+i*4;
				triangles[1 + i*(6*2)] = letterMesh.triangles[1]+i*4;
				triangles[2 + i*(6*2)] = letterMesh.triangles[2]+i*4;
				triangles[3 + i*(6*2)] = letterMesh.triangles[3]+i*4;
				triangles[4 + i*(6*2)] = letterMesh.triangles[4]+i*4;
				triangles[5 + i*(6*2)] = letterMesh.triangles[5]+i*4;
				// From the second letter on, two triangles join the previous letter's vertices 1
				// and 3 to this one's 0 and 2; for the first letter those six slots stay 0, giving
				// degenerate triangles.
				if (i > 0) {
					triangles[6 + i*(6*2)] = i*4;
					triangles[7 + i*(6*2)] = i*4 + 2;
					triangles[8 + i*(6*2)] = (i-1)*4 + 1;
					// backfacing triangle
					triangles[9 + i*(6*2)] = (i-1)*4 + 1;
					triangles[10 + i*(6*2)] = i*4 + 2;
					triangles[11 + i*(6*2)] = (i-1)*4 + 3;
				}
			}
			catch (Exception ) {
				// not sure what causes a weird exception on restart...doesn't seem to
				// affect anything, so just ignoring
			}
			 
		}
		for (int i=0; i<normals.Length; ++i) {
			normals[i] = Vector3.up;
			colors[i] = new Color(1,0,0,.5f);
		}
		// Clearing first lets vertex arrays of a new size be assigned without clashing with the
		// old triangle indices.
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.normals = normals;
		mesh.colors = colors;
		mesh.uv = uv;
		mesh.RecalculateNormals();
		mesh.Optimize(); // meaningless warning about normals being non uniform scale
	}
	private void Add(Letter letter) {
		letters.Add(letter);
		letter.Word = this;
	}
	public void Remove(Letter letter) {
		// Example, "cats" removing 'a': 't' and 's' go to a new Word with 't' wandering, and "c"
		// stays. Removing the head passes Wander to the next letter; a lone letter destroys the
		// Word.
		int current_index = letters.IndexOf(letter);
		if (letters.Count > 1) {
			// We move our existence from the letter at this position until 
			// the end of the letter list into its own Word.
			if (current_index == 0) {
				Destroy(letters[current_index+1].gameObject.GetComponent<Follow>());
				letters[current_index+1].gameObject.AddComponent<Wander>();
			}
			else if (letters.Count > 2 && current_index < letters.Count-1) {
				Destroy(letters[current_index+1].gameObject.GetComponent<Follow>());
				letters[current_index+1].gameObject.AddComponent<Wander>();
				var newletters = letters.GetRange(current_index+1, letters.Count-current_index-1);
				// Subtracted because CreateWord counts the moved letters again.
				Letter.LivingLetters -= letters.Count-current_index-1;
				letters.RemoveRange(current_index+1, letters.Count-current_index-1);
				CreateWord(newletters);
			}
		} 
		else {
			Destroy(gameObject);
		}
		letters.Remove(letter);
	}
	private void MakeWordFromString(string word) {
		// CreateWord counts every letter again, so subtracting first keeps the count unchanged.
		Letter.LivingLetters -= letters.Count;
		var letterlist = new List<Letter>();
		if (word.Length > 0) {
			bool first = true;
			Letter prev_letter=null;
			foreach (char c in word) {
				// Each character must match a remaining letter, since the result is used without a
				// check.
				Letter letter = LetterWithCharacter(c);
				Destroy(letter.gameObject.GetComponent<Follow>());
				Destroy(letter.gameObject.GetComponent<Wander>());
				letterlist.Add(letter);
				letters.Remove(letter);
				if (first) {
					first = false;
					letter.gameObject.AddComponent<Wander>();
				}
				else {
					Follow follow = letter.gameObject.AddComponent<Follow>();
					follow.Target = prev_letter.transform;
				}
				prev_letter = letter;
			}
			CreateWord(letterlist);
		
		}
		// add leftover letters to their own words
		foreach (Letter letter in letters) {
			// The list can be reused because CreateWord copies letters into the new Word.
			letterlist.Clear();
			Destroy(letter.gameObject.GetComponent<Follow>());
			Destroy(letter.gameObject.GetComponent<Wander>());
			letterlist.Add(letter);
			CreateWord(letterlist);
			letter.gameObject.AddComponent<Wander>();
		}
		letters.Clear();
	}
	public void BreakUp(Letter letter) {
		// what should happen is that on bullet hit, we take letter
		// out of the word
		if (letters.Count > 1) {
			letters.Remove(letter);
			// Uses the remaining characters in their current order; the result is rebuilt into a
			// new Word with leftovers as single letters, and this Word is destroyed either way.
			string newword = Lexicon.GetShared().FindLongestWordWithCharacters(this.Characters);

			// build words from substrings
			MakeWordFromString(newword);
		}
		Destroy(gameObject);
	}
	
	public void MergeWith(Word otherWord, string newWordChars) {
		// what should happen is that the other words contents will 
		// be copied into this word,
		// a new word will be formed with the same
		// seed letters, and the otherword will be destroyed
		letters.AddRange(otherWord.letters);
		MakeWordFromString(newWordChars);
		Destroy(otherWord.gameObject);
		Destroy(this.gameObject);
	}
	public bool IsHeadOrTail(Letter letter) {
		return letter == letters[0] || letter == letters[letters.Count-1];
	}
	// Use this for initialization
	void Start () {
		UpdateMesh();
	}
	
	// Update is called once per frame
	void Update () {
		// Rebuilt every frame because the letters move on their own.
		UpdateMesh();
	}
	// The word's own mesh and material go with it.
	void OnDestroy () {
		// Meshes and materials created at runtime are not freed with the GameObject, so they are
		// destroyed here.
		Destroy(mesh);
		Destroy(meshRenderer.sharedMaterial);
	}
}
