/*
 * Words are built with Game.MakeWord, which returns their letters in order, and the tests check
 * how a Word links them: the head wanders, each later letter follows the one before it, and the
 * word's mesh holds a quad of four vertices per letter. Killing, removing and touching letters
 * change the words between frames, and Words reads the result back as a sorted list of distinct
 * strings.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Words: letters chained behind a wandering head, that break up and merge through the lexicon.
public class WordTests {
	[Fact]
	public void AWordChainsItsLettersBehindAWanderingHeadAndMeshesTheirQuads() {
		Game.Start("");
		List<Letter> cat = Game.MakeWord("cat", 300, 300);
		Word word = cat[0].Word;
		Assert.Equal("cat", Game.Characters(cat));
		Assert.Equal("cat", word.Characters);
		Assert.Same(GameObject.Find("words").transform, word.transform.parent);
		Assert.NotNull(cat[0].gameObject.GetComponent<Wander>());
		Assert.Same(cat[0].transform, cat[1].gameObject.GetComponent<Follow>().Target);
		Assert.Same(cat[1].transform, cat[2].gameObject.GetComponent<Follow>().Target);
		Game.Frames(60);
		// After 60 frames the head has moved more than 10 left of x 300, and each follower stays
		// within 25 of the letter it follows.
		Assert.True(cat[0].Position.x < 290);
		Assert.True((cat[1].Position - cat[0].Position).magnitude < 25);
		Assert.True((cat[2].Position - cat[1].Position).magnitude < 25);

		Mesh mesh = word.gameObject.GetComponent<MeshFilter>().sharedMesh;
		// The first triangles use vertices 0 to 3, the first letter's quad, and those from index
		// 24 use vertices 8 to 11, the third letter's quad.
		Assert.Equal(new[] { 0, 2, 3, 0, 3, 1 }, mesh.triangles[0..6]);
		Assert.Equal(new[] { 8, 10, 11, 8, 11, 9 }, mesh.triangles[24..30]);
		for (int i = 0; i < 3; i++) {
			// The first and fourth vertices are the quad's opposite corners, so their midpoint
			// must sit on the letter's position.
			Vector3 centre = (mesh.vertices[4 * i] + mesh.vertices[4 * i + 3]) * 0.5f;
			Assert.True((centre - cat[i].Position).magnitude < 0.01f);
		}
	}

	// The words of the living letters, as their characters.
	static List<string> Words() {
		var words = new List<string>();
		foreach (Letter letter in Game.All<Letter>())
			if (!words.Contains(letter.Word.Characters))
				words.Add(letter.Word.Characters);
		// Sorting makes the comparison independent of the order in which letters are listed.
		words.Sort();
		return words;
	}

	[Fact]
	public void AKilledLetterBreaksItsWordIntoTheLongestWordOfTheRestAndLoneLetters() {
		Game.Start("");
		List<Letter> cats = Game.MakeWord("cats", 300, 300);
		// Killing the t of cats leaves c, a and s; the longest word among them, as, stays a word,
		// c is left alone, and three letters remain alive.
		cats[2].Kill();
		Game.Frames(1);
		Assert.Equal(new[] { "as", "c" }, Words());
		Assert.Equal(3, Letter.LivingLetters);
		Assert.NotNull(cats[0].gameObject.GetComponent<Wander>());
		Assert.NotNull(cats[1].gameObject.GetComponent<Wander>());
		Assert.Same(cats[1].transform, cats[3].gameObject.GetComponent<Follow>().Target);
	}

	[Fact]
	public void RemovingAHeadAMiddleOrATailLetterDoesWhatRemoveSays() {
		Game.Start("");
		List<Letter> head = Game.MakeWord("dog", 100, 300);
		List<Letter> middle = Game.MakeWord("cats", 300, 300);
		List<Letter> tail = Game.MakeWord("sun", 500, 300);
		// dog loses its head, so o leads with Wander and no Follow; cats loses a and splits into c
		// and ts; sun loses its tail and keeps su. Removed letters still count, so all ten remain
		// alive.
		head[0].Word.Remove(head[0]);
		middle[1].Word.Remove(middle[1]);
		tail[2].Word.Remove(tail[2]);
		Game.Frames(1);
		Assert.Equal("og", head[1].Word.Characters);
		Assert.NotNull(head[1].gameObject.GetComponent<Wander>());
		Assert.Null(head[1].gameObject.GetComponent<Follow>());
		Assert.Equal("c", middle[0].Word.Characters);
		Assert.Equal("ts", middle[2].Word.Characters);
		Assert.NotNull(middle[2].gameObject.GetComponent<Wander>());
		Assert.Equal("su", tail[0].Word.Characters);
		Assert.Equal(10, Letter.LivingLetters);
	}

	[Fact]
	public void TouchingLettersOfTwoWordsMergeIntoALongerWordOnly() {
		Game.Start("");
		// cat and s spell cats when they touch, so they merge, while dog and why touch too but
		// spell no word and stay apart.
		Game.MakeWord("cat", 300, 300);
		Game.MakeWord("s", 355, 300);
		Game.MakeWord("dog", 300, 100);
		Game.MakeWord("why", 355, 100);
		Game.Frames(1);
		Assert.Equal(new[] { "cats", "dog", "why" }, Words());
		Assert.Equal(10, Letter.LivingLetters);
	}

	// A letter with no word touching a word merges with nothing, and once killed and handed out
	// again it merges at once.
	[Fact]
	public void ALetterWithNoWordMergesWithNothingAndMergesOnceItIsInAWord() {
		Game.Start("");
		List<Letter> cat = Game.MakeWord("cat", 300, 300);
		// Put gives a letter with no word; it touches cat but must stay wordless.
		Letter lone = Game.Put('s', 355, 300);
		Game.Frames(1);
		Assert.Equal("cat", cat[0].Word.Characters);
		Assert.Null(lone.Word);

		lone.Kill();
		// The killed letter returns to the factory, and MakeWord hands it out again as s, now
		// inside a word, so it merges with the cat made beside it.
		Letter s = Game.MakeWord("s", 355, 100)[0];
		Game.MakeWord("cat", 300, 100);
		Assert.Same(lone, s);
		Game.Frames(1);
		Assert.Equal("cats", s.Word.Characters);
	}

	// A letter in the middle of a word only shows the bullet's hit.
	[Fact]
	public void ABulletHitsTheEndsOfAWordButNotItsMiddle() {
		Game.Start("");
		List<Letter> cat = Game.MakeWord("cat", 300, 300);
		Game.Frames(1);
		Input.Buttons.Add("Fire2");
		Player.Frame();
		// A heavy shot at the middle letter only colours it red, while the shot at the tail kills
		// it.
		Game.Find<Weapon>().Fire(cat[1].Position);
		Game.Frames(1);
		Assert.Equal(Color.red, cat[1].Color);
		Assert.False(cat[1].DeadOrDying);
		Game.Find<Weapon>().Fire(cat[2].Position);
		Game.Frames(1);
		Assert.True(cat[2].DeadOrDying);
	}
}
