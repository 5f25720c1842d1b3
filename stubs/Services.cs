// Stand-in of the Unity engine's services that the game's scripts call: time, screen, input, the
// log, meshes and materials, render textures and their blit, the speaker, and the editor's
// attributes. There is no renderer here: nothing is drawn, but meshes and pixels hold what the
// scripts write into them. Input is plain state that the start sets for a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width = 960;
		public static int height = 640;
		public static bool showCursor = true;
	}

	// What the player pressed in this frame; the player loop clears it at the end of the frame.
	public static class Input {
		public static Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static HashSet<string> Buttons = new HashSet<string>();
		public static bool[] MouseButtons = new bool[3];
		public static string inputString = "";
		public static Vector3 mousePosition;

		public static float GetAxis(string axisName) {
			float value;
			Axes.TryGetValue(axisName, out value);
			return value;
		}
		public static bool GetButtonDown(string buttonName) {
			return Buttons.Contains(buttonName);
		}
		public static bool GetMouseButtonDown(int button) {
			return MouseButtons[button];
		}
		public static bool anyKeyDown {
			get { return inputString.Length > 0 || Buttons.Count > 0 || Array.IndexOf(MouseButtons, true) >= 0; }
		}
		internal static void Clear() {
			Axes.Clear();
			Buttons.Clear();
			MouseButtons = new bool[3];
			inputString = "";
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
		public static void LogError(object message) {
			Console.Error.WriteLine("error: " + message);
		}
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}
	}

	public static class SystemInfo {
		public static bool supportsImageEffects { get { return true; } }
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector3[] normals;
		public Color[] colors;
		public Vector2[] uv;

		public void Clear() {
			vertices = new Vector3[0];
			triangles = new int[0];
		}
		// Nothing lights or draws the mesh here, so the normals and its layout are left as they are.
		public void RecalculateNormals() {
		}
		public void Optimize() {
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
		public Mesh mesh {
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Renderer : Component {
		public Material material;
		public Material sharedMaterial {
			get { return material; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class Shader : Object {
		public static Shader Find(string name) {
			return new Shader { name = name };
		}
	}

	public class Material : Object {
		public Material(Shader shader) {
		}
	}

	public class TextAsset : Object {
		public string text;

		public TextAsset(string text) {
			this.text = text;
		}
	}

	public class Texture2D : Object {
	}

	public enum FilterMode {
		Point
	}

	// Its pixels, row by row from the bottom, stand in for what the graphics card would hold.
	public class RenderTexture : Object {
		public int width, height;
		public FilterMode filterMode;
		public Color[] pixels;

		public RenderTexture(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) {
			return new RenderTexture(width, height);
		}
		public static void ReleaseTemporary(RenderTexture temp) {
		}
	}

	public static class Graphics {
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) {
		}
		// Copies source into dest, each pixel of dest taking the source pixel under its centre.
		public static void Blit(RenderTexture source, RenderTexture dest) {
			for (int y = 0; y < dest.height; y++)
				for (int x = 0; x < dest.width; x++)
					dest.pixels[y * dest.width + x] = source.pixels[(2 * y + 1) * source.height / (2 * dest.height) * source.width + (2 * x + 1) * source.width / (2 * dest.width)];
		}
	}

	// The speaker: playing says which sound it is.
	public class AudioSource : Behaviour {
		public void Play() {
			Console.WriteLine("sound: " + name);
		}
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
