// The start: builds what the Unity editor's scene holds, then plays the Unity player's part, one
// frame for each line of standard input (see the README for the lines it reads).
using System;
using System.IO;
using UnityEngine;

public static class Example {
	// The scene, with the word list and the tweet feed given as their text.
	public static void BuildScene(string wordList, string tweets) {
		new GameObject("letters");
		new GameObject("words");
		new GameObject("explosionSound").AddComponent<AudioSource>();
		new GameObject("collisionDetector").AddComponent<CollisionDetector>();

		GameObject letterPrefab = new GameObject("letter");
		// Inactive, so the prefab itself takes no part in frames; only the copies made from it do.
		letterPrefab.SetActive(false);
		letterPrefab.AddComponent<tk2dTextMesh>();
		letterPrefab.AddComponent<MeshFilter>();
		letterPrefab.AddComponent<Life>();
		letterPrefab.AddComponent<Letter>();

		GameObject bulletPrefab = new GameObject("bullet");
		// Inactive for the same reason as the letter prefab.
		bulletPrefab.SetActive(false);
		bulletPrefab.AddComponent<tk2dTextMesh>().text = "|";
		bulletPrefab.AddComponent<MeshFilter>();
		bulletPrefab.AddComponent<Bullet>();

		GameObject ship = new GameObject("ship");
		ship.AddComponent<tk2dTextMesh>().text = "A";
		ship.AddComponent<Ship>();
		ship.AddComponent<Weapon>().BulletPrefab = bulletPrefab;

		SideScroller scroller = new GameObject("sideScroller").AddComponent<SideScroller>();
		scroller.LetterPrefab = letterPrefab;
		scroller.WordList = new TextAsset(wordList);

		// The lexicon reads the scroller's word list, so WordList has to be set first.
		Lexicon.GetShared().LoadDictionary(scroller.WordList.text);
		ContentProvider.GetShared().LoadTweets(tweets);
	}

	public static void Main(string[] args) {
		BuildScene(File.ReadAllText(args.Length > 0 ? args[0] : "src/words.txt"),
		           File.ReadAllText(args.Length > 1 ? args[1] : "stubs/tweets.txt"));
		int frame = 0;
		string line;
		while ((line = Console.ReadLine()) != null) {
			// An empty line splits into one empty word and so falls to the default case.
			string[] words = line.Trim().Split(' ');
			int frames = 1;
			float x = 0, y = 0;
			switch (words[0]) {
			case "left":
			case "right":
				// Left is -1 and right is 1.
				Input.Axes["Horizontal"] = words[0] == "left" ? -1 : 1;
				break;
			case "up":
			case "down":
				Input.Axes["Vertical"] = words[0] == "down" ? -1 : 1;
				break;
			case "fire":
				Input.Buttons.Add("Fire1");
				break;
			case "switch":
				Input.Buttons.Add("Fire2");
				break;
			case "type":
				// Trimmed before cutting the first four characters, so leading spaces don't shift
				// the cut; "type" alone gives an empty string.
				Input.inputString = line.Trim().Substring(4).Trim();
				break;
			case "wait":
				// A frame count of -1 marks a line that can't be read.
				if (words.Length != 2 || !int.TryParse(words[1], out frames))
					frames = -1;
				break;
			case "click":
				if (words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y)) {
					Input.MouseButtons[0] = true;
					Input.mousePosition = new Vector3(x, y, 0);
				} else {
					frames = -1;
				}
				break;
			case "show":
				// Plays no frame but still prints the status line.
				frames = 0;
				foreach (GameObject go in Player.Objects) {
					Letter letter = go.GetComponent<Letter>();
					Bullet bullet = go.GetComponent<Bullet>();
					if (letter != null || bullet != null)
						Console.WriteLine("  {0} {1} ({2:0}, {3:0})", letter != null ? "letter" : "bullet",
							letter != null ? letter.Character : bullet.Character, go.transform.position.x, go.transform.position.y);
				}
				break;
			default:
				frames = -1;
				break;
			}
			// An unreadable line is reported and plays no frame and prints no status line.
			if (frames < 0) {
				Console.Error.WriteLine("can't read: " + line);
				continue;
			}
			// frame counts every frame played since the start, over all lines.
			for (int i = 0; i < frames; i++, frame++)
				Player.Frame();
			string letters = "";
			foreach (GameObject go in Player.Objects)
				if (go.GetComponent<Letter>() != null)
					letters += go.GetComponent<Letter>().Character;
			Console.WriteLine("frame {0} lives {1} {2} letters: {3}", frame, Ship.LifesString, GameTime.Paused ? "paused" : "playing", letters);
		}
	}
}
