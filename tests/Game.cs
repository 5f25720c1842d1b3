using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game for the tests, each from a new start.
static class Game {
	public static readonly string WordsPath = Path.Combine(AppContext.BaseDirectory, "words.txt");

	// An empty scene, and the game's statics as a new process has them: the shared objects made
	// anew, the rest at their default.
	public static void New() {
		Player.Clear();
		const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic;
		foreach (Type type in typeof(Letter).Assembly.GetTypes()) {
			foreach (FieldInfo field in type.GetFields(any | BindingFlags.Static)) {
				object value = field.IsLiteral || type.ContainsGenericParameters ? null : field.GetValue(null);
				if (value != null && !(value is UnityEngine.Object) && value.GetType().GetConstructor(any | BindingFlags.Instance, null, Type.EmptyTypes, null) != null)
					field.SetValue(null, Activator.CreateInstance(value.GetType(), true));
				else if (value != null)
					field.SetValue(null, null);
			}
		}
	}

	// The example's scene with the word list and these tweets, after its first frame.
	public static void Start(string tweets) {
		New();
		Example.BuildScene(File.ReadAllText(WordsPath), tweets);
		Player.Frame();
	}

	public static void Frames(int count) {
		for (int i = 0; i < count; i++)
			Player.Frame();
	}

	public static T Find<T>() where T : UnityEngine.Object {
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	// The components of this type on the active objects, in the scene's order.
	public static List<T> All<T>() where T : Component {
		var all = new List<T>();
		foreach (GameObject go in Player.Objects)
			if (go.GetComponent<T>() != null)
				all.Add(go.GetComponent<T>());
		return all;
	}

	// A letter at x, y, counted among the living letters as SideScroller counts its own.
	public static Letter Put(char character, float x, float y) {
		Letter letter = Letter.CreateLetter(character, Find<SideScroller>().LetterPrefab);
		letter.transform.position = new Vector3(x, y, 0);
		Letter.LivingLetters++;
		return letter;
	}

	// A word laid out from x, y, and its letters.
	public static List<Letter> MakeWord(string characters, float x, float y) {
		Word.CreateWord(characters, new Vector2(x, y), Find<SideScroller>().LetterPrefab, Color.white);
		Word word = All<Letter>().Find(l => l.Position.Equals(new Vector3(x, y, 0))).Word;
		return All<Letter>().FindAll(l => l.Word == word);
	}

	public static string Characters(List<Letter> letters) {
		return string.Concat(letters.ConvertAll(l => l.Character));
	}

	// What the game printed and logged while action ran.
	public static string Output(Action action) {
		TextWriter output = Console.Out, error = Console.Error;
		var text = new StringWriter();
		Console.SetOut(text);
		Console.SetError(text);
		try {
			action();
		} finally {
			Console.SetOut(output);
			Console.SetError(error);
		}
		return text.ToString();
	}
}
